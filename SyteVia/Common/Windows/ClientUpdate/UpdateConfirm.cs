namespace SyteVia.Common.Windows.ClientUpdate
{
    using System.Windows.Forms;
    using SyteVia.Common.Client;

    /// <summary>
    /// Tells the user that a new version of the product is available and asks whether to install it now
    /// (OK: install now; Cancel: at the next start).
    /// </summary>
    public partial class UpdateConfirm : Form
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateConfirm"/> class.
        /// </summary>
        /// <param name="config">The configuration that names the product.</param>
        public UpdateConfirm(ClientStaticConfigBase config)
        {
            InitializeComponent();

            // The designer texts carry {0} for the product name. This has to run after
            // InitializeComponent has set them, and any other brace in those texts would make
            // string.Format throw.
            Text = string.Format(Text, config.ProductName);
            messageLabel.Text = string.Format(messageLabel.Text, config.ProductName);
        }

        #endregion
    }
}
