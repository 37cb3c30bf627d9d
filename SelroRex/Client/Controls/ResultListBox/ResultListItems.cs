/*
 * Item types for the grouped result list: ClassHeaderItem marks the start of a device class group,
 * and DeviceListItem wraps one Device with its group name, state flags and display text.
 * PopulateList adds one header per class, followed by a DeviceListItem for each device in that
 * class. Enabled and visible are fixed when an item is built, while caption, checked state and
 * class name can change afterwards.
 */
using System;
using System.Collections.Generic;

using SyteVia.API.Types;
using SyteVia.API.Collections;

namespace SelroRex.Client.Controls.ResultListBox
{
    /// <summary>
    /// List box group item type
    /// </summary>
    class ClassHeaderItem
    {
        // Name of the group
        private string className;
        public string ClassName
        {
            get { return className; }
            private set { className = value; }
        }

        // Group's id
        private Guid? classId;
        public Guid? ClassId
        {
            get { return classId; }
            private set { classId = value; }
        }

        // Group item constructor
        public ClassHeaderItem(string className, Guid? classId)
        {
            this.className = className;
            // The id is nullable; PopulateList passes null for every header it creates.
            this.classId = classId;
        }
    }

    /// <summary>
    /// List box item type
    /// </summary>
    class DeviceListItem
    {
        // Internal state
        private bool enabled;
        private bool visible;
        private Device device;
        private bool isChecked;
        private string className;
        /// <summary>
        /// Starts empty rather than null, so Caption is null only if null is passed to the
        /// constructor or assigned later.
        /// </summary>
        private string caption = string.Empty;

        // Device encapsulated
        public Device Device
        {
            get { return device; }
        }

        // Is item enabled
        public bool IsEnabled
        {
            get { return enabled; }
        }

        // Is item visible
        public bool IsVisible
        {
            get { return visible; }
        }

        // Display text
        public string Caption
        {
            set { caption = value; }
            get { return caption; }
        }

        // Is device checked
        public bool IsChecked
        {
            set { isChecked = value; }
            get { return isChecked; }
        }

        // Ordering class
        public string ClassName
        {
            set { className = value; }
            get { return className; }
        }

        // Device item constructor
        public DeviceListItem(Device device, string className, bool enabled, bool visible, bool isChecked)
        {
            // PopulateList builds each item with enabled false, visible true and checked false.
            this.enabled = enabled;
            this.visible = visible;
            this.device = device;
            this.className = className;
            this.isChecked = isChecked;
        }

        // Device item constructor
        public DeviceListItem(Device device, string className, bool enabled, bool visible, bool isChecked, string caption)
            : this(device, className, enabled, visible, isChecked)
        {
            // Runs after the chained constructor, replacing the empty default caption.
            this.caption = caption;
        }
    }
}
