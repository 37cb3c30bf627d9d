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

        private bool isDirty = false;

        private System.Windows.Forms.Control targetControl;

        public ControlStateTracker()
        {
        }

        public ControlStateTracker(Control control)
        {
            this.TargetControl = control;

            this.Reset();
        }

        public event EventHandler StateChanged;

        private void OnStateChanged(object O, EventArgs e)
        {
            if (StateChanged != null)
            {
                StateChanged(O, e);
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
            EventHandler handler1 = null;
            EventHandler handler2 = null;
            EventHandler handler3 = null;
            EventHandler handler4 = null;
            EventHandler handler5 = null;
            EventHandler handler6 = null;

            //保存每个control的状态
            Hashtable CMP = new Hashtable(control.Controls.Count);

            for (int a = 0; a < control.Controls.Count; a++)
            {
                Control ROL = control.Controls[a];

                if (CMP.ContainsKey(ROL.Name))
                {
                    //跳过重名的Name,不过一般不会发生重名的问题.与控件类型有关.

                    continue;
                }

                try
                {
                    //如果子控件也含有Controls.Count,递归调用

                    //尽量不要出现这种情况.
                    if (ROL.Controls.Count > 0)
                    {
                        CaptureControls(ROL);
                    }
                    else if (ROL is TextBox)
                    {
                        TextBox REC = (TextBox)ROL;

                        CMP.Add(ROL.Name, REC.Text);

                        //记录控件
                        this.RecordControl(ROL);

                        REC.TextChanged -= OnTextBoxTextChanged;
                        REC.TextChanged += handler1 ?? (handler1 = OnTextBoxTextChanged);
                    }
                    else if (ROL is MaskedTextBox)
                    {
                        MaskedTextBox MCT = (MaskedTextBox)ROL;

                        CMP.Add(ROL.Name, MCT.Text);

                        //记录控件
                        this.RecordControl(ROL);

                        MCT.TextChanged -= OnMaskedTextBoxTextChanged;
                        MCT.TextChanged += handler2 ?? (handler2 = OnMaskedTextBoxTextChanged);
                    }
                    else if (ROL is ListControl)
                    {
                        ListControl LSC = (ListControl)ROL;

                        CMP.Add(ROL.Name, LSC.Text);

                        //记录控件
                        this.RecordControl(ROL);

                        LSC.SelectedValueChanged -= OnListControlSelectedValueChanged;
                        LSC.SelectedValueChanged += handler3 ?? (handler3 = OnListControlSelectedValueChanged);
                    }
                    else if (ROL is CheckBox)
                    {
                        CheckBox CKB = (CheckBox)ROL;

                        CMP.Add(ROL.Name, CKB.Checked);

                        //记录控件
                        this.RecordControl(ROL);

                        CKB.CheckedChanged -= OnCheckBoxCheckedChanged;
                        CKB.CheckedChanged += handler4 ?? (handler4 = OnCheckBoxCheckedChanged);
                    }
                    else if (ROL is NumericUpDown)
                    {
                        NumericUpDown NUD = (NumericUpDown)ROL;

                        CMP.Add(ROL.Name, NUD.Value);

                        //记录控件
                        this.RecordControl(ROL);

                        NUD.ValueChanged -= OnNumericUpDownValueChanged;
                        NUD.ValueChanged += handler5 ?? (handler5 = OnNumericUpDownValueChanged);
                    }
                    else if (ROL is RadioButton)
                    {
                        RadioButton RAB = (RadioButton)ROL;

                        CMP.Add(ROL.Name, RAB.Checked);

                        //记录控件
                        this.RecordControl(ROL);

                        RAB.CheckedChanged -= OnRadioButtonCheckedChanged;
                        RAB.CheckedChanged += handler6 ?? (handler6 = OnRadioButtonCheckedChanged);
                    }
                }
                catch (Exception)
                {
                }
            }
            this.States.Add(control, CMP);
        }

        /// <summary>
        /// 获取控件保存的值
        /// </summary>
        /// <param name="controlName">控件名</param>
        /// <returns>控件保存的值,如果找不到该控件返回null</returns>
        private object GetSavedValue(string controlName)
        {
            foreach (DictionaryEntry DE in this.States)
            {
                Hashtable OLS = DE.Value as Hashtable;

                if (OLS.ContainsKey(controlName))
                {
                    return OLS[controlName];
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
            for (Int32 K = 0; K < this.TrackedControls.Count; K++)
            {
                //获得当前控件
                Control CNR = (Control)controlList[K];

                string controlName = CNR.Name;

                //获得该控件对象的值
                object ctrlValue = GetSavedValue(controlName);

                //检测Control类型,并且设置相应的值
                if (CNR is TextBox)
                {
                    TextBox TXB = (TextBox)CNR;

                    TXB.Text = ctrlValue.ToString();
                }
                else if (CNR is MaskedTextBox)
                {
                    MaskedTextBox MKB = (MaskedTextBox)CNR;

                    MKB.Text = ctrlValue.ToString();
                }
                else if (CNR is ComboBox)
                {
                    ComboBox DRC = (ComboBox)CNR;
                    string theValue = ctrlValue.ToString();

                    DRC.SelectedIndex = DRC.FindString(theValue);
                }
                else if (CNR is ListBox)
                {
                    ListBox TBX = (ListBox)CNR;
                    string theValue = ctrlValue.ToString();

                    TBX.SelectedIndex = TBX.FindString(theValue);
                }
                else if (CNR is CheckBox)
                {
                    CheckBox CBX = (CheckBox)CNR;
                    CBX.Checked = (bool)ctrlValue;
                }
                else if (CNR is NumericUpDown)
                {
                    NumericUpDown DUD = (NumericUpDown)CNR;
                    DUD.Value = (decimal)ctrlValue;
                }
                else if (CNR is RadioButton)
                {
                    RadioButton RDB = (RadioButton)CNR;
                    RDB.Checked = (bool)ctrlValue;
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
            for (Int32 K = 0; K < this.TrackedControls.Count; K++)
            {
                Control CNR = (Control)controlList[K];

                string ctrlValue = CNR.Name;

                object IEC = GetSavedValue(ctrlValue);

                if (IEC == null) continue;

                if (CNR is ListControl)
                {
                    if (IEC.ToString() == (((ListControl)CNR).Text)) continue;
                }
                else if (CNR is TextBox)
                {
                    if (IEC.ToString() == (((TextBox)CNR).Text)) continue;
                }
                else if (CNR is MaskedTextBox)
                {
                    if (IEC.ToString() == (((MaskedTextBox)CNR).Text)) continue;
                }
                else if (CNR is CheckBox)
                {
                    if ((bool)IEC == ((CheckBox)CNR).Checked) continue;
                }
                else if (CNR is RadioButton)
                {
                    if ((bool)IEC == ((RadioButton)CNR).Checked) continue;
                }
                else if (CNR is NumericUpDown)
                {
                    if (Convert.ToDecimal(IEC) == ((NumericUpDown)CNR).Value) continue;
                }
                else
                {
                    continue;
                }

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
            this.TargetControl = control;

            isDirty = false;

            this.RemoveControlStates(control);

            this.CaptureControls(control);
        }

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

            for (Int32 K = 0; K < control.Controls.Count; K++)
            {
                //如果控件有子控件,递归调用
                if (control.Controls[K].Controls.Count <= 0) continue;

                RemoveControlStates(control.Controls[K]);
            }
        }

        #endregion Private Method

        #region Delegate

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
