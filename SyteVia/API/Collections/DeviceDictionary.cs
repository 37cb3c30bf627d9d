using System;
using System.Collections.Generic;
using SyteVia.API.Types;

namespace SyteVia.API.Collections
{
    /// <summary>
    /// Devices grouped by their class name.
    /// </summary>
    public class DeviceDictionary
    {
        #region Fields

        private readonly Dictionary<string, List<Device>> _classes = new Dictionary<string, List<Device>>();
        /// <summary>
        /// Class names in the order they were first added. Add and Remove keep this list in step
        /// with the keys of _classes.
        /// </summary>
        private readonly List<string> _order = new List<string>();

        #endregion

        #region Properties

        /// <summary>True to list the classes in alphabetical order (otherwise in the order they were added).</summary>
        public bool Sort { get; set; }

        /// <summary>The class names.</summary>
        public string[] Classes
        {
            get
            {
                // Sorting a copy leaves the insertion order intact for the unsorted view and for
                // lookups.
                List<string> classes = new List<string>(_order);
                if (Sort)
                    classes.Sort(StringComparer.CurrentCultureIgnoreCase);
                return classes.ToArray();
            }
        }

        /// <summary>All devices, class by class.</summary>
        public Device[] Devices
        {
            get
            {
                List<Device> devices = new List<Device>();
                foreach (string className in Classes)
                    devices.AddRange(_classes[className]);
                return devices.ToArray();
            }
        }

        /// <summary>The devices of a class (empty when the class is unknown).</summary>
        public Device[] this[string className]
        {
            get
            {
                List<Device> devices;
                // A null class name reads the empty-string class, which is where Add files a null
                // name. The caller gets a copy.
                return _classes.TryGetValue(className ?? string.Empty, out devices) ? devices.ToArray() : new Device[0];
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a device to its class.
        /// </summary>
        /// <returns>False when the device (the same instance) is already held.</returns>
        public bool Add(string className, Device device)
        {
            // The check spans every class, so one device is never held under two names. A
            // different object with the same instance ID is rejected too.
            if (Exists(device))
                return false;
            className = className ?? string.Empty;
            List<Device> devices;
            if (!_classes.TryGetValue(className, out devices))
            {
                devices = new List<Device>();
                _classes.Add(className, devices);
                _order.Add(className);
            }
            devices.Add(device);
            return true;
        }

        /// <summary>
        /// True when the device (the same instance) is held.
        /// </summary>
        public bool Exists(Device device)
        {
            return FindDevice(device) != null;
        }

        /// <summary>
        /// The held device that is the same instance as <paramref name="device"/> (same object or same instance ID), or null.
        /// </summary>
        public Device FindDevice(Device device)
        {
            string className = GetDeviceClass(device);
            // The indexer cannot miss here: GetDeviceClass only returns names present in _classes.
            return className == null ? null : _classes[className].Find(d => IsSameInstance(d, device));
        }

        /// <summary>
        /// The class name the device is held under, or null.
        /// </summary>
        public string GetDeviceClass(Device device)
        {
            foreach (string className in _order)
            {
                // Linear scan over all held devices in insertion order; Add, Exists and Remove all
                // pay this cost.
                if (_classes[className].Exists(d => IsSameInstance(d, device)))
                    return className;
            }
            return null;
        }

        /// <summary>
        /// Removes the device (the same instance); a class left empty is removed too.
        /// </summary>
        public void Remove(Device device)
        {
            string className = GetDeviceClass(device);
            if (className == null)
                return;
            _classes[className].RemoveAll(d => IsSameInstance(d, device));
            if (_classes[className].Count == 0)
            {
                _classes.Remove(className);
                _order.Remove(className);
            }
        }

        /// <summary>
        /// The other devices of <paramref name="devices"/> that are duplicates of <paramref name="device"/>:
        /// the same hardware (first hardware ID) with the same installed driver version.
        /// </summary>
        public static Device[] GetDuplicateDevices(Device[] devices, Device device)
        {
            List<Device> duplicates = new List<Device>();
            string hardwareID = FirstHardwareID(device);
            // No array, or a device without hardware IDs, yields an empty array rather than null.
            if (devices == null || hardwareID == null)
                return duplicates.ToArray();
            foreach (Device other in devices)
            {
                // The != compares references, so only the given object is excluded; another object
                // with the same instance ID can still be listed. Hardware IDs match ignoring case.
                if (other != device && string.Equals(FirstHardwareID(other), hardwareID, StringComparison.OrdinalIgnoreCase)
                    && other.DriverVersion == device.DriverVersion)
                {
                    duplicates.Add(other);
                }
            }
            return duplicates.ToArray();
        }

        #endregion

        #region Private helpers

        private static bool IsSameInstance(Device a, Device b)
        {
            // Only a's instance ID is checked for emptiness. With an empty or null ID, a matches
            // only the very same object.
            return a == b || (!string.IsNullOrEmpty(a.InstanceID) && string.Equals(a.InstanceID, b.InstanceID, StringComparison.OrdinalIgnoreCase));
        }

        private static string FirstHardwareID(Device device)
        {
            return device.HardwareIDs == null || device.HardwareIDs.Length == 0 ? null : device.HardwareIDs[0];
        }

        #endregion
    }
}
