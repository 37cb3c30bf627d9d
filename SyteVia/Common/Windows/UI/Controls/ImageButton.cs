namespace SyteVia.Common.Windows.UI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// An image and link button: shows <see cref="Image"/>, <see cref="MouseOverImage"/> while the mouse is over it and
    /// <see cref="DisabledImage"/> while it is disabled. It paints itself as a button: the image by ImageAlign, the
    /// text by TextAlign (link areas are not drawn as links).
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

        /// <summary>
        /// Passes <see cref="DialogResult"/> to the form, as a button does, then raises the click event.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
            {
                form.DialogResult = DialogResult;
            }
            base.OnClick(e);
        }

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

        protected override void OnPaint(PaintEventArgs e)
        {
            if (GetStyle(ControlStyles.Opaque))
            {
                // Mono's link label paints its own background
                InvokePaintBackground(this, e);
            }

            var image = base.Image;
            if (image != null)
            {
                int x = Offset(ImageAlign, ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter,
                    ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight, Width - image.Width);
                int y = Offset(ImageAlign, ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight,
                    ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight, Height - image.Height);
                e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
            }

            // HorizontalCenter is half of Right and VerticalCenter half of Bottom
            var flags = TextFormatFlags.WordBreak;
            flags |= (TextFormatFlags)Offset(TextAlign, ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter,
                ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight, (int)TextFormatFlags.Right);
            flags |= (TextFormatFlags)Offset(TextAlign, ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight,
                ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight, (int)TextFormatFlags.Bottom);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the offset of an alignment along one axis: 0 at the start, half the room in the middle, all of it at the end.
        /// </summary>
        private static int Offset(ContentAlignment align, ContentAlignment middle, ContentAlignment end, int room)
        {
            if ((align & middle) != 0) return room / 2;
            return ((align & end) != 0) ? room : 0;
        }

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
