/*
 * Event data that carries a Device and a ResultListBoxImages value, with a derived type that adds
 * an update flag. Both types are filled through their constructors, and the overloads without an
 * image pass ResultListBoxImages.Placeholder.
 */
using System;

using SyteVia.API.Types;

namespace SelroRex.Client.Controls.ResultListBox
{
    /// <summary>
    /// Event data carrying a device and its list image
    /// </summary>
    class DeviceEventArgs : EventArgs
    {
        private Device device;
        public Device Device
        {
            get { return device; }
        }

        private ResultListBoxImages listImage;
        public ResultListBoxImages Image
        {
            get { return listImage; }
        }

        public DeviceEventArgs(Device device, ResultListBoxImages itemImage)
        {
            this.device = device;
            listImage = itemImage;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so an event raised with only a device reports
        /// the Placeholder image.
        /// </summary>
        public DeviceEventArgs(Device device) : this(device, ResultListBoxImages.Placeholder) { }
    }

    /// <summary>
    /// Item additional arguments
    /// </summary>
    class DeviceFlagEventArgs : DeviceEventArgs
    {
        private bool hasUpdate;
        public bool HasUpdate
        {
            get { return hasUpdate; }
            private set { hasUpdate = value; }
        }

        // Item argument constructor
        public DeviceFlagEventArgs(Device device, ResultListBoxImages itemImage, bool hasUpdate)
            : base(device, itemImage)
        {
            // Sets the field directly; the base constructor has already stored the device and
            // image by this point.
            this.hasUpdate = hasUpdate;
        }

        // Item argument constructor
        public DeviceFlagEventArgs(Device device, bool hasUpdate)
            : this(device, ResultListBoxImages.Placeholder, hasUpdate)
        {
        }
    }
}
