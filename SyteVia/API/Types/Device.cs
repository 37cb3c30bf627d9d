using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyteVia.API.Types
{
    /// <summary>
    /// A device found by the scanner: its identification, its installed driver and the newer driver found for it.
    /// </summary>
    public class Device
    {
        #region Properties

        /// <summary>The device class name (e.g. "Display").</summary>
        public string Class { get; set; }

        /// <summary>The device class GUID.</summary>
        public string ClassGUID { get; set; }

        /// <summary>The display name.</summary>
        public string Description { get; set; }

        /// <summary>The registry key of the device class.</summary>
        public string DeviceKey { get; set; }

        /// <summary>The device instance ID.</summary>
        public string InstanceID { get; set; }

        /// <summary>The device manufacturer.</summary>
        public string Manufacturer { get; set; }

        /// <summary>True for system devices.</summary>
        public bool IsSystem { get; set; }

        /// <summary>The hardware IDs, most specific first.</summary>
        public string[] HardwareIDs { get; set; }

        /// <summary>The compatible IDs.</summary>
        public string[] CompatibleIDs { get; set; }

        /// <summary>The installed driver's date.</summary>
        public string DriverDate { get; set; }

        /// <summary>The installed driver's version.</summary>
        public string DriverVersion { get; set; }

        /// <summary>The installed driver's description.</summary>
        public string DriverDescription { get; set; }

        /// <summary>The installed driver's provider.</summary>
        public string DriverProvider { get; set; }

        /// <summary>The newer driver the driver service found for this device; null when the driver is up to date.</summary>
        public DriverUpdate DriverUpdateValues { get; set; }

        /// <summary>True when the driver service found a newer driver.</summary>
        [XmlIgnore]
        public bool IsDriverOutOfDate
        {
            // The value is derived and XmlIgnore keeps it out of the XML, so it always agrees with
            // DriverUpdateValues.
            get { return DriverUpdateValues != null; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends a hardware ID.
        /// </summary>
        public void AddHardwareID(string hardwareID)
        {
            // Arrays can't grow, so the IDs are copied into a list; a null array starts empty.
            // Each call builds a new array, so adding n IDs one at a time copies about n²/2
            // entries.
            List<string> ids = new List<string>(HardwareIDs ?? new string[0]);
            ids.Add(hardwareID);
            HardwareIDs = ids.ToArray();
        }

        /// <summary>
        /// Finds the first hardware ID that contains <paramref name="part"/> (case-insensitive).
        /// </summary>
        /// <returns>The hardware ID, or null.</returns>
        public string FindHardwareID(string part)
        {
            // An empty part would match every ID, so it returns null instead.
            if (HardwareIDs == null || string.IsNullOrEmpty(part))
                return null;
            foreach (string id in HardwareIDs)
            {
                // Null entries are skipped. OrdinalIgnoreCase compares without culture rules, so
                // "pci\ven" finds "PCI\VEN_8086".
                if (id != null && id.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0)
                    return id;
            }
            // Reached when no ID contains the part.
            return null;
        }

        #endregion
    }
}
