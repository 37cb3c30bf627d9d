/*
 * Draws a list of device-class header rows and device rows, and reports each selection as a device
 * plus its image and update flag. Rows that are not a ClassHeaderItem are treated as a
 * DeviceListItem. GetImage is the single place where a row is classed: it picks the colour and
 * status text in OnDrawItem and the update flag in OnSelectedIndexChanged. The bold header font is
 * created on first use and released in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SyteVia.API.Collections;

namespace SelroRex.Client.Controls.ResultListBox
{
    /// <summary>
    /// Images of the result list's items
    /// </summary>
    enum ResultListBoxImages
    {
        /// <summary>No image (class headers)</summary>
        Placeholder,
        /// <summary>The driver is up to date</summary>
        UpToDate,
        /// <summary>A newer driver is available</summary>
        OutOfDate
    }

    /// <summary>
    /// Owner-drawn list of scanned devices: a header per device class, then its devices (filled by
    /// <see cref="DeviceListBuilder"/>); out-of-date drivers are marked
    /// </summary>
    class ResultList : ListBox
    {
        #region Fields
        private Font headerFont;
        #endregion

        #region Events
        /// <summary>
        /// Raised when an item is selected; HasUpdate is true when the device has a driver update (a header: no device)
        /// </summary>
        public event EventHandler<DeviceFlagEventArgs> DeviceSelected;
        #endregion

        #region Constructor
        public ResultList()
        {
            // Fixed owner drawing makes OnDrawItem paint every row at the 22-pixel height set
            // below.
            DrawMode = DrawMode.OwnerDrawFixed;
            // Turning off integral height lets the anchored list take any height rather than
            // snapping to whole rows.
            IntegralHeight = false;
            ItemHeight = 22;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The devices listed
        /// </summary>
        public DeviceDictionary Devices { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Removes all items
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            // Drops the device collection together with the rows, so nothing refers to the
            // previous scan.
            Devices = null;
        }

        /// <summary>
        /// The image of an item
        /// </summary>
        public static ResultListBoxImages GetImage(object item)
        {
            // Headers and a null item both fail this cast and get Placeholder.
            DeviceListItem deviceItem = item as DeviceListItem;
            if (deviceItem == null)
            {
                return ResultListBoxImages.Placeholder;
            }
            return deviceItem.Device.IsDriverOutOfDate ? ResultListBoxImages.OutOfDate : ResultListBoxImages.UpToDate;
        }
        #endregion

        #region Overrides
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The list can ask to draw an index that has no item, for example -1 when it is empty;
            // such calls paint nothing.
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            object item = Items[e.Index];
            ClassHeaderItem header = item as ClassHeaderItem;
            if (header != null)
            {
                if (headerFont == null)
                {
                    // Made once from the control's current Font and reused, so a later Font change
                    // does not restyle the headers.
                    headerFont = new Font(Font, FontStyle.Bold);
                }
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
                TextRenderer.DrawText(e.Graphics, header.ClassName, headerFont, new Rectangle(e.Bounds.X + 4, e.Bounds.Y, e.Bounds.Width - 4, e.Bounds.Height),
                    SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                return;
            }

            e.DrawBackground();
            // Every row that is not a header must be a DeviceListItem, because this cast throws
            // otherwise.
            DeviceListItem deviceItem = (DeviceListItem)item;
            bool outOfDate = GetImage(item) == ResultListBoxImages.OutOfDate;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            using (Brush mark = new SolidBrush(outOfDate ? Color.OrangeRed : Color.ForestGreen))
            {
                // The 10-pixel dot is centred vertically: with a 22-pixel row it starts (22 - 10)
                // / 2 = 6 pixels down, and it sits 12 pixels in.
                e.Graphics.FillEllipse(mark, e.Bounds.X + 12, e.Bounds.Y + (e.Bounds.Height - 10) / 2, 10, 10);
            }
            // The description gets half the row width, starting 30 pixels in. On a row 680 wide at
            // X 0 it spans 30 to 370, and the status then fills 370 to 676.
            Rectangle textBounds = new Rectangle(e.Bounds.X + 30, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, deviceItem.Device.Description, Font, textBounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

            string status = outOfDate
                ? "Update available: " + deviceItem.Device.DriverUpdateValues.DriverVersion + " (" + deviceItem.Device.DriverUpdateValues.DriverDate.ToShortDateString() + ")"
                : "Up to date: " + deviceItem.Device.DriverVersion;
            Rectangle statusBounds = new Rectangle(textBounds.Right, e.Bounds.Y, e.Bounds.Right - textBounds.Right - 4, e.Bounds.Height);
            // On a selected row the status uses the highlight foreground so it stays readable;
            // otherwise it is orange-red for updates and grey for up to date.
            TextRenderer.DrawText(e.Graphics, status, Font, statusBounds, selected ? e.ForeColor : outOfDate ? Color.OrangeRed : SystemColors.GrayText,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The base call raises SelectedIndexChanged before DeviceSelected is raised.
            base.OnSelectedIndexChanged(e);
            if (DeviceSelected == null)
            {
                return;
            }
            DeviceListItem deviceItem = SelectedItem as DeviceListItem;
            ResultListBoxImages image = GetImage(SelectedItem);
            // A header or an empty selection sends a null device, Placeholder and no update.
            DeviceSelected(this, new DeviceFlagEventArgs(deviceItem == null ? null : deviceItem.Device, image, image == ResultListBoxImages.OutOfDate));
        }

        protected override void Dispose(bool disposing)
        {
            // The header font belongs to this control, so it is released here and the field is
            // cleared.
            if (disposing && headerFont != null)
            {
                headerFont.Dispose();
                headerFont = null;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
