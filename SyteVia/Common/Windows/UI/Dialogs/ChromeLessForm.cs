namespace SyteVia.Common.Windows.UI.Dialogs
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A borderless form; its content draws its own frame.
    /// </summary>
    public class ChromeLessForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChromeLessForm"/> class.
        /// </summary>
        public ChromeLessForm()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// Gets whether the form's back color is see-through, so that only its content shows.
        /// </summary>
        public virtual bool HasTransparentBackground
        {
            get { return false; }
        }

        /// <summary>
        /// Makes the back color transparent when <see cref="HasTransparentBackground"/>.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            if (HasTransparentBackground)
            {
                TransparencyKey = BackColor;
            }

            base.OnLoad(e);
        }
    }
}
