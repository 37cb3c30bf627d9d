namespace SyteVia.Common.Windows
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Turns the mouse events a form passes on into <see cref="Dragging"/> events, so that a borderless form can be moved.
    /// </summary>
    public class DragDropHandler
    {
        #region Private Members

        private bool _isMouseDown;
        private bool _isDragging;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the left mouse button starts a drag.
        /// </summary>
        public bool AllowLeftButtonDrag { get; set; }

        /// <summary>
        /// Gets or sets how far the mouse must move, with the button held, before dragging starts.
        /// </summary>
        public Size MouseMoveThreshold { get; set; }

        /// <summary>
        /// Gets where the mouse button went down.
        /// </summary>
        public Point MouseDownLocation { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Occurs for each mouse move of a drag.
        /// </summary>
        public event MouseEventHandler Dragging;

        #endregion

        #region Public Methods

        public void MouseDown(object sender, MouseEventArgs e)
        {
            // Another button, or a disabled left-button drag, leaves _isMouseDown false, so the
            // moves that follow raise nothing.
            _isMouseDown = AllowLeftButtonDrag && e.Button == MouseButtons.Left;
            _isDragging = false;
            // Dragging handlers can measure the offset from this point.
            MouseDownLocation = e.Location;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isMouseDown) return;

            // The threshold only decides when a drag starts; once dragging, every move raises
            // Dragging. With a 4×4 threshold, 3 px stays still and 4 px on either axis starts the
            // drag. A zero threshold starts it on the first move.
            if (!_isDragging &&
                Math.Abs(e.X - MouseDownLocation.X) < MouseMoveThreshold.Width &&
                Math.Abs(e.Y - MouseDownLocation.Y) < MouseMoveThreshold.Height)
            {
                return;
            }

            _isDragging = true;
            Dragging?.Invoke(sender, e);
        }

        public void MouseUp(object sender, MouseEventArgs e)
        {
            _isMouseDown = false;
            _isDragging = false;
        }

        #endregion
    }
}
