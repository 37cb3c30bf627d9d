// Stand-in for SQL Server's Microsoft.ExceptionMessageBox.dll, an outside library that no registry serves:
// only the members SyteVia.ClientUpdater.Library calls; it shows the exception in a plain message box.
using System;
using System.Windows.Forms;

namespace Microsoft.SqlServer.MessageBox
{
    /// <summary>The buttons of the box.</summary>
    public enum ExceptionMessageBoxButtons
    {
        OK = (int)MessageBoxButtons.OK
    }

    /// <summary>The symbol of the box.</summary>
    public enum ExceptionMessageBoxSymbol
    {
        Error = (int)MessageBoxIcon.Error
    }

    /// <summary>
    /// A message box that shows an exception.
    /// </summary>
    public class ExceptionMessageBox
    {
        private readonly Exception _exception;
        private readonly MessageBoxButtons _buttons;
        private readonly MessageBoxIcon _icon;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionMessageBox"/> class.
        /// </summary>
        public ExceptionMessageBox(Exception exception, ExceptionMessageBoxButtons buttons, ExceptionMessageBoxSymbol symbol)
        {
            _exception = exception;
            _buttons = (MessageBoxButtons)buttons;
            _icon = (MessageBoxIcon)symbol;
        }

        /// <summary>
        /// Shows the exception's messages, the inner ones included.
        /// </summary>
        public DialogResult Show(IWin32Window owner)
        {
            string text = string.Empty;
            for (Exception ex = _exception; ex != null; ex = ex.InnerException)
            {
                text += ex.Message + Environment.NewLine;
            }
            return System.Windows.Forms.MessageBox.Show(owner, text, Application.ProductName, _buttons, _icon);
        }
    }
}
