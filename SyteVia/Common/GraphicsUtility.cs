namespace SyteVia.Common
{
    using System.Windows.Forms;

    /// <summary>
    /// Screen and drawing helpers.
    /// </summary>
    public static class GraphicsUtility
    {
        /// <summary>
        /// Gets the screen resolution of the form relative to the standard 96 DPI.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns>1 at 96 DPI, 1.25 at 120 DPI, ...</returns>
        public static float GetDPIMultiple(Form form)
        {
            // Only the horizontal DPI is read; 144 DPI gives 1.5. The Graphics object is disposed
            // right after the read.
            using (System.Drawing.Graphics graphics = form.CreateGraphics())
            {
                return graphics.DpiX / 96f;
            }
        }
    }
}
