using System;

namespace SyteVia.API.Types
{
    /// <summary>
    /// A newer driver from the driver catalog for a device.
    /// </summary>
    public class DriverUpdate
    {
        /// <summary>The driver's GUID (its file is downloaded by it).</summary>
        public Guid DriverGuid { get; set; }

        /// <summary>The driver's description.</summary>
        public string Description { get; set; }

        /// <summary>The driver's version.</summary>
        public string DriverVersion { get; set; }

        /// <summary>The driver's date.</summary>
        public DateTime DriverDate { get; set; }
    }
}
