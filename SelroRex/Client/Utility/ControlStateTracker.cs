/*
 * Keeps a snapshot of the values of input controls found under a target control, so the caller can
 * later ask whether anything changed or put the saved values back. CaptureControls walks the
 * control tree depth-first, storing one name-to-value table per container in States and each
 * recorded input in TrackedControls, and hooks the input's change event. GetSavedValue looks a
 * control's value up by name across those tables, and both ApplySavedValues and
 * HasValueDifferences use it. Every hooked event raises StateChanged, and HasChanges combines the
 * manual dirty flag with a value comparison.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SelroRex.Client.Utility
{
    /// <summary>
    /// Records the values of a control's input controls.
    /// </summary>
    internal class ControlStateTracker
    {
        //一个集合用来存储窗体状态
        private Hashtable stateTable = new Hashtable();

        //Form's Controls是Controls的集合.
        private ArrayList controlList = new ArrayList();

        /// <summary>
        /// Set only by MarkDirty and cleared only by AttachTo; Reset leaves it as it is.
        /// </summary>
        private bool isDirty = false;

        private System.Windows.Forms.Control targetControl;

        /// <summary>
        /// Leaves no target control, so AttachTo must supply one before anything is captured.
        /// </summary>
        public ControlStateTracker()
        {
        }

        /// <summary>
        /// Takes the first snapshot at once, so HasChanges is false until the user edits something.
        /// </summary>
        public ControlStateTracker(Control control)
        {
            this.TargetControl = control;

            this.Reset();
        }

        public event EventHandler StateChanged;

        /// <summary>
        /// The sender passed on is the edited input control, not this tracker.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs e)
        {
            if (StateChanged != null)
            {
                StateChanged(sender, e);
            }
        }

        #region Property

        /// <summary>
        /// 用来存储窗体状态的集合
        /// </summary>
        private Hashtable States
        {
            get { return stateTable; }

            set { stateTable = value; }
        }

        /// <summary>
        /// Control的集合
        /// </summary>
        private ArrayList TrackedControls
        {
            get { return controlList; }

            set { controlList = value; }
        }

        #region Form

        /// <summary>
        /// Form
        /// </summary>
        private Control TargetControl
        {
            get { return targetControl; }

            set { targetControl = value; }
        }

        #endregion Form

        #region ISDirty

        /// <summary>
        /// A manual MarkDirty wins over the comparison, so this stays true even after the values
        /// are typed back to their saved state.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (isDirty)
                    return true;
                else
                    return this.HasValueDifferences();
            }
        }

        #endregion ISDirty

        #endregion Property

        /// <summary>
        /// 记录控件
        /// </summary>
        /// <param name="control"></param>
        private void RecordControl(Control control)
        {
            // Repeated AttachTo calls recapture controls already in the list, and this check keeps
            // each one there only once.
            if (!this.TrackedControls.Contains(control))
            {
                this.TrackedControls.Add(control);
            }
        }

        /// <summary>
        /// 注入事件,区分各种控件类型,调用方法记录控件并记录状态.
        /// </summary>
        /// <param name="control">Form中的Control</param>
        private void CaptureControls(Control control)
        {

            //保存每个control的状态
            Hashtable savedValues = new Hashtable(control.Controls.Count);

            // Each call fills one table for this container only; nested containers get their own
            // tables through the recursion and their own keys in States.
            for (int i = 0; i < control.Controls.Count; i++)
            {
                Control child = control.Controls[i];

                // Names are unique only within this container's table. For example, two unnamed
                // text boxes both have the name "", so only the first one is recorded.
                if (savedValues.ContainsKey(child.Name))
                {
                    //跳过重名的Name,不过一般不会发生重名的问题.与控件类型有关.

                    continue;
                }

                // A failure on one child is swallowed, and the loop moves on to the next sibling.
                try
                {
                    //如果子控件也含有Controls.Count,递归调用

                    //尽量不要出现这种情况.
                    if (child.Controls.Count > 0)
                    {
                        // A control with children of its own is searched rather than recorded, so
                        // a composite input is tracked only through its child controls.
                        CaptureControls(child);
                    }
                    else if (child is TextBox)
                    {
                        TextBox textBox = (TextBox)child;

                        savedValues.Add(child.Name, textBox.Text);

                        //记录控件
                        this.RecordControl(child);

                        // Removing the handler before adding it keeps the count at one, even when
                        // the same control is captured again.
                        textBox.TextChanged -= OnTextBoxTextChanged;
                        textBox.TextChanged += OnTextBoxTextChanged;
                    }
                    else if (child is MaskedTextBox)
                    {
                        MaskedTextBox maskedTextBox = (MaskedTextBox)child;

                        savedValues.Add(child.Name, maskedTextBox.Text);

                        //记录控件
                        this.RecordControl(child);

                        maskedTextBox.TextChanged -= OnMaskedTextBoxTextChanged;
                        maskedTextBox.TextChanged += OnMaskedTextBoxTextChanged;
                    }
                    else if (child is ListControl)
                    {
                        ListControl listControl = (ListControl)child;

                        // List controls are saved by their displayed text, not by their index or
                        // value, and ApplySavedValues restores them by searching for that text.
                        savedValues.Add(child.Name, listControl.Text);

                        //记录控件
                        this.RecordControl(child);

                        listControl.SelectedValueChanged -= OnListControlSelectedValueChanged;
                        listControl.SelectedValueChanged += OnListControlSelectedValueChanged;
                    }
                    else if (child is CheckBox)
                    {
                        CheckBox checkBox = (CheckBox)child;

                        // The value is boxed as bool here, and the casts in ApplySavedValues and
                        // HasValueDifferences depend on that type.
                        savedValues.Add(child.Name, checkBox.Checked);

                        //记录控件
                        this.RecordControl(child);

                        checkBox.CheckedChanged -= OnCheckBoxCheckedChanged;
                        checkBox.CheckedChanged += OnCheckBoxCheckedChanged;
                    }
                    else if (child is NumericUpDown)
                    {
                        NumericUpDown numericUpDown = (NumericUpDown)child;

                        // The value is boxed as decimal, to match the decimal unbox in
                        // ApplySavedValues.
                        savedValues.Add(child.Name, numericUpDown.Value);

                        //记录控件
                        this.RecordControl(child);

                        numericUpDown.ValueChanged -= OnNumericUpDownValueChanged;
                        numericUpDown.ValueChanged += OnNumericUpDownValueChanged;
                    }
                    else if (child is RadioButton)
                    {
                        RadioButton radioButton = (RadioButton)child;

                        savedValues.Add(child.Name, radioButton.Checked);

                        //记录控件
                        this.RecordControl(child);

                        radioButton.CheckedChanged -= OnRadioButtonCheckedChanged;
                        radioButton.CheckedChanged += OnRadioButtonCheckedChanged;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Hashtable.Add throws if this container is already a key, which is why AttachTo
            // removes old entries first.
            this.States.Add(control, savedValues);
        }

        /// <summary>
        /// 获取控件保存的值
        /// </summary>
        /// <param name="controlName">控件名</param>
        /// <returns>控件保存的值,如果找不到该控件返回null</returns>
        private object GetSavedValue(string controlName)
        {
            // The search covers every container's table in Hashtable order, so when two containers
            // use the same name, either one's value may be returned.
            foreach (DictionaryEntry entry in this.States)
            {
                Hashtable values = entry.Value as Hashtable;

                if (values.ContainsKey(controlName))
                {
                    return values[controlName];
                }
            }

            return null;
        }

        /// <summary>
        /// 恢复Form的状态
        /// </summary>
        public void ApplySavedValues()
        {
            //这里使用的是List而不是HASHTABLE是因为需要保证控件的次序不变,而HashTable不保证这一点.
            for (Int32 i = 0; i < this.TrackedControls.Count; i++)
            {
                //获得当前控件
                Control control = (Control)controlList[i];

                // Values are matched by name, not by control instance, so this depends on
                // GetSavedValue finding the right table.
                string controlName = control.Name;

                //获得该控件对象的值
                object ctrlValue = GetSavedValue(controlName);

                //检测Control类型,并且设置相应的值
                if (control is TextBox)
                {
                    TextBox textBox = (TextBox)control;

                    textBox.Text = ctrlValue.ToString();
                }
                else if (control is MaskedTextBox)
                {
                    MaskedTextBox maskedTextBox = (MaskedTextBox)control;

                    maskedTextBox.Text = ctrlValue.ToString();
                }
                else if (control is ComboBox)
                {
                    ComboBox comboBox = (ComboBox)control;
                    string theValue = ctrlValue.ToString();

                    // FindString matches the first item that starts with the saved text and gives
                    // -1 if none does, and setting -1 clears the selection.
                    comboBox.SelectedIndex = comboBox.FindString(theValue);
                }
                else if (control is ListBox)
                {
                    ListBox listBox = (ListBox)control;
                    string theValue = ctrlValue.ToString();

                    listBox.SelectedIndex = listBox.FindString(theValue);
                }
                else if (control is CheckBox)
                {
                    CheckBox checkBox = (CheckBox)control;
                    // Setting these properties raises the hooked change events, so a restore also
                    // fires StateChanged for each control whose value changes.
                    checkBox.Checked = (bool)ctrlValue;
                }
                else if (control is NumericUpDown)
                {
                    NumericUpDown numericUpDown = (NumericUpDown)control;
                    numericUpDown.Value = (decimal)ctrlValue;
                }
                else if (control is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)control;
                    radioButton.Checked = (bool)ctrlValue;
                }
            }
        }

        /// <summary>
        /// 是否发生改动
        /// </summary>
        /// <returns></returns>
        public bool HasValueDifferences()
        {
            //检查集合的大小，一般来说控件数不会很多，就这样遍历就可以了
            for (Int32 i = 0; i < this.TrackedControls.Count; i++)
            {
                Control control = (Control)controlList[i];

                string controlName = control.Name;

                object savedValue = GetSavedValue(controlName);

                // A control with no saved value under its name is treated as unchanged.
                if (savedValue == null) continue;

                // ListControl is tested first and compared by text, which is the same way it was
                // saved.
                if (control is ListControl)
                {
                    if (savedValue.ToString() == (((ListControl)control).Text)) continue;
                }
                else if (control is TextBox)
                {
                    if (savedValue.ToString() == (((TextBox)control).Text)) continue;
                }
                else if (control is MaskedTextBox)
                {
                    if (savedValue.ToString() == (((MaskedTextBox)control).Text)) continue;
                }
                else if (control is CheckBox)
                {
                    if ((bool)savedValue == ((CheckBox)control).Checked) continue;
                }
                else if (control is RadioButton)
                {
                    if ((bool)savedValue == ((RadioButton)control).Checked) continue;
                }
                else if (control is NumericUpDown)
                {
                    // Convert.ToDecimal is used here instead of a direct unbox, so any numeric
                    // boxed type would compare.
                    if (Convert.ToDecimal(savedValue) == ((NumericUpDown)control).Value) continue;
                }
                else
                {
                    // Any type with no saved form counts as unchanged, so only the listed types
                    // can make this method return true.
                    continue;
                }

                // The method stops at the first mismatch, so the later controls are not examined.
                return true;
            }
            return false;
        }

        #region Private Method

        /// <summary>
        /// 构建Form状态集合
        /// </summary>
        public void Reset()
        {
            // Fresh collections drop every earlier snapshot, including those taken by AttachTo for
            // other targets. Because the handlers were unhooked before being hooked again, they
            // stay at one each.
            this.States = new Hashtable();

            this.TrackedControls = new ArrayList();

            //存储子控件
            this.CaptureControls(this.TargetControl);
        }

        /// <summary>
        /// 获得全部控件
        /// </summary>
        /// <param name="control"></param>
        public void AttachTo(Control control)
        {
            // Unlike Reset, this keeps TrackedControls and the tables of containers outside this
            // control's tree, and it only replaces the snapshot for this tree.
            this.TargetControl = control;

            isDirty = false;

            // This must come before CaptureControls, because CaptureControls calls Hashtable.Add
            // with the same container keys.
            this.RemoveControlStates(control);

            this.CaptureControls(control);
        }

        /// <summary>
        /// This lets the caller flag changes that the value comparison cannot see; AttachTo is the
        /// only thing that clears it.
        /// </summary>
        public void MarkDirty()
        {
            isDirty = true;
        }

        /// <summary>
        /// 遍历Form的子控件
        /// </summary>
        /// <param name="control">父控件</param>
        private void RemoveControlStates(Control control)
        {
            //从HashTable里移除当前控件
            this.States.Remove(control);

            // Only children that have their own children are visited, which mirrors the keys
            // CaptureControls adds for nested containers.
            for (Int32 i = 0; i < control.Controls.Count; i++)
            {
                //如果控件有子控件,递归调用
                if (control.Controls[i].Controls.Count <= 0) continue;

                RemoveControlStates(control.Controls[i]);
            }
        }

        #endregion Private Method

        #region Delegate

        /// <summary>
        /// The per-type handlers all forward to OnStateChanged, but separate names make each unhook
        /// in CaptureControls remove only its own subscription.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            OnStateChanged(sender, e);
        }

        private void OnMaskedTextBoxTextChanged(object sender, EventArgs e)
        {
            OnStateChanged(sender, e);
        }

        private void OnListControlSelectedValueChanged(object sender, EventArgs e)
        {
            OnStateChanged(sender, e);
        }

        private void OnCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            OnStateChanged(sender, e);
        }

        private void OnNumericUpDownValueChanged(object sender, EventArgs e)
        {
            OnStateChanged(sender, e);
        }

        private void OnRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            OnStateChanged(sender, e);
        }

        #endregion Delegate
    }
}
