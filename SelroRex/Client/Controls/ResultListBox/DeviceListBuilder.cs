using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Text.RegularExpressions;
using SyteVia.API.Collections;
using SyteVia.API.Types;
using SyteVia.API.Comparers;

namespace SelroRex.Client.Controls.ResultListBox
{
    #region static DeviceListBuilder
    /// <summary>
    /// Manipulates the list box view
    /// </summary>
    static class DeviceListBuilder
    {
        /// <summary>
        /// Groups devices by their class
        /// </summary>
        /// <param name="devices">Devices to group</param>
        public static DeviceDictionary BuildDictionary(IEnumerable<Device> devices)
        {
            DeviceDictionary result = new DeviceDictionary();

            if (devices != null)
            {
                foreach (Device device in devices)
                {
                    // The "TestClass" fallback applies only while a debugger is attached;
                    // otherwise the device is added under its class as it stands.
                    if (Debugger.IsAttached && string.IsNullOrEmpty(device.Class))
                    {
                        device.Class = "TestClass";
                    }
                    result.Add(device.Class, device);
                }
            }

            return result;
        }

        /// <summary>
        /// Populates a list box
        /// </summary>
        /// <param name="listBox">List box to populate</param>
        /// <param name="devices">Devices to populate</param>
        public static void PopulateList(ResultList listBox, DeviceDictionary devices)
        {
            // Clear also sets Devices to null; it is assigned again right after, so the list and
            // its dictionary always describe the same scan.
            listBox.Clear();
            devices.Sort = true;
            listBox.Devices = devices;
            // Paired with EndUpdate below so the list repaints once after every group is added,
            // not once per item.
            listBox.BeginUpdate();

            // Get all classes (groups)
            string[] deviceClasses = devices.Classes;

            // Add items
            for (int i = 0; i < deviceClasses.Length; i++)
            {
                // Set class name
                string className = deviceClasses[i];

                // Add group's header
                Device[] groupDevices = devices[className];
                // Merging can remove devices from the group, so the array is sized only after this
                // call.
                groupDevices = MergeAndSort(new ArrayList(groupDevices));

                // One slot more than the devices: index 0 holds the class header, which always
                // comes before its devices.
                object[] itemsToAdd = new object[groupDevices.Length + 1];
                itemsToAdd[0] = new ClassHeaderItem(className, null);

                // New items
                int itemsCtr = 1;

                // Add items to array
                foreach (Device device in groupDevices)
                {
                    itemsToAdd[itemsCtr] = new DeviceListItem(device, className, false, true, false);
                    itemsCtr++;
                }

                listBox.Items.AddRange(itemsToAdd);
                itemsToAdd = null;
            }

            listBox.EndUpdate();
        }

        #region Private helpers
        /// <summary>
        /// Merges duplicate out of date devices and sorts the list
        /// </summary>
        /// <param name="devices">Device's list</param>
        private static Device[] MergeAndSort(ArrayList devices)
        {
            // Get all out of date devices
            foreach (Device device in devices)
            {
                // Only out-of-date devices are merged; up-to-date duplicates stay as separate
                // rows.
                if (device.IsDriverOutOfDate == false) { continue; }

                Device[] duplicates = DeviceDictionary.GetDuplicateDevices((Device[])devices.ToArray(typeof(Device)), device);
                if (duplicates.Length > 0)
                {
                    // Remove devices from the list
                    foreach (Device dev in duplicates)
                    {
                        // The device being inspected stays in the list and represents the whole
                        // set.
                        devices.Remove(dev);
                    }

                    Cleanup(device);
                    // The count is the removed duplicates plus the kept device; with 2 duplicates,
                    // "(2) Foo" is cleaned to "Foo" and then becomes "(3) Foo".
                    device.Description = "(" + (duplicates.Length + 1).ToString() + ") " + device.Description;

                    // Merge the remaining devices
                    MergeAndSort(devices);
                    // The list was changed during the foreach, so the loop stops here; the
                    // recursive call has already processed the rest.
                    break;
                }
            }

            try
            {
                if (devices.Count > 1)
                {
                    devices.Sort(new DeviceComparer());
                }
            }
            catch
            {
            }

            // Return sorted array
            return (Device[])devices.ToArray(typeof(Device));
        }

        /// <summary>
        /// Cleans up a device (i.e removes duplicate identifications)
        /// </summary>
        /// <param name="device">Device to cleanup</param>
        private static void Cleanup(Device device)
        {
            // Create new regex
            Regex countPrefix = new Regex(@"^\(\d+\)");

            // Check if wants to match
            Match match = countPrefix.Match(device.Description);
            if (match.Success == true)
            {
                // Trim removes the space left after the prefix, so the count is never stacked, as
                // in "(3) (2) Foo".
                device.Description = device.Description.Replace(match.Groups[0].Value, string.Empty).Trim();
            }
        }
        #endregion
    }
    #endregion
}
