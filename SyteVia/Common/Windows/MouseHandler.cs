namespace SyteVia.Common.Windows
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Tells when the mouse enters or leaves a control, its child controls counting as part of it.
    /// </summary>
    public class MouseHandler
    {
        #region Nested Types

        /// <summary>
        /// The control and whether the mouse is now over it.
        /// </summary>
        public class MouseHandlerEventArgs : EventArgs
        {
            public MouseHandlerEventArgs(Control handledControl, bool isMouseOver)
            {
                HandledControl = handledControl;
                IsMouseOver = isMouseOver;
            }

            public Control HandledControl { get; private set; }

            public bool IsMouseOver { get; private set; }
        }

        #endregion

        #region Private Members

        private readonly Control _control;
        private bool _isMouseOver;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MouseHandler"/> class.
        /// </summary>
        /// <param name="control">The control to watch.</param>
        public MouseHandler(Control control)
        {
            _control = control;
            Attach(control);
        }

        #endregion

        #region Events

        public event EventHandler<MouseHandlerEventArgs> MouseStatusChanged;

        #endregion

        #region Private Methods

        private void Attach(Control control)
        {
            control.MouseEnter += OnMouseChanged;
            control.MouseLeave += OnMouseChanged;

            // Only the children present at construction are watched; controls added later raise
            // nothing.
            foreach (Control child in control.Controls)
            {
                Attach(child);
            }
        }

        /// <summary>
        /// Raises <see cref="MouseStatusChanged"/> when the mouse crossed the edge of the control.
        /// </summary>
        private void OnMouseChanged(object sender, EventArgs e)
        {
            // Moving from the control onto a child raises the control's MouseLeave. Testing the
            // cursor position against the control's client area, rather than trusting which event
            // fired, keeps that from counting as a leave.
            bool isMouseOver = _control.ClientRectangle.Contains(_control.PointToClient(Control.MousePosition));
            // Entering and leaving children raises more events with no real change in state; these
            // return without raising the event.
            if (isMouseOver == _isMouseOver) return;

            _isMouseOver = isMouseOver;
            MouseStatusChanged?.Invoke(this, new MouseHandlerEventArgs(_control, isMouseOver));
        }

        #endregion
    }
}
