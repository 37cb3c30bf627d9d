using SyteVia.API.Common.Serialization;
using SyteVia.Common;

namespace SyteVia.API.Types
{
    /// <summary>
    /// The scanned machine: what is sent to the driver service and what it answers.
    /// </summary>
    public class MachineData : SerializationBase
    {
        /// <summary>The machine's manufacturer.</summary>
        public string Manufacturer { get; set; }

        /// <summary>The machine's model.</summary>
        public string Model { get; set; }

        /// <summary>The operating system.</summary>
        public OperatingSystems OperatingSystem { get; set; }

        /// <summary>The devices found.</summary>
        public Device[] Devices { get; set; }
    }
}
