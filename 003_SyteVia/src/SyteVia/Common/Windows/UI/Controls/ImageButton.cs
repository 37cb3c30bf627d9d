namespace SyteVia.Common.Windows.UI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// An image and link button: shows <see cref="Image"/>, <see cref="MouseOverImage"/> while the mouse is over it and
    /// <see cref="DisabledImage"/> while it is disabled.
    /// </summary>
    public class ImageButton : LinkLabel, IButtonControl
    {
        #region Private Members

        private Image _image;
        private Image _disabledImage;
        private Image _mouseOverImage;
        private bool _isMouseOver;

        #endregion

        #region Properties

        public new Image Image { get { return _image; } set { _image = value; UpdateImage(); } }

        public Image DisabledImage { get { return _disabledImage; } set { _disabledImage = value; UpdateImage(); } }

        public Image MouseOverImage { get { return _mouseOverImage; } set { _mouseOverImage = value; UpdateImage(); } }

        public DialogResult DialogResult { get; set; }

        #endregion

        #region IButtonControl

        /// <summary>
        /// Notifies the button that it is the default button; an image button looks the same either way.
        /// </summary>
        public void NotifyDefault(bool value)
        {
        }

        /// <summary>
        /// Raises the click event, as when the form's accept or cancel key is pressed.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled)
            {
                OnClick(EventArgs.Empty);
            }
        }

        #endregion

        #region Overrides

        protected override void OnMouseEnter(EventArgs e)
        {
            _isMouseOver = true;
            UpdateImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _isMouseOver = false;
            UpdateImage();
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            UpdateImage();
            base.OnEnabledChanged(e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows the image of the current state.
        /// </summary>
        private void UpdateImage()
        {
            if (!Enabled && _disabledImage != null)
                base.Image = _disabledImage;
            else if (_isMouseOver && _mouseOverImage != null)
                base.Image = _mouseOverImage;
            else
                base.Image = _image;
        }

        #endregion
    }
}
