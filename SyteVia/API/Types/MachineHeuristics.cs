namespace SyteVia.API.Types
{
    /// <summary>
    /// How far the manufacturer service recognised a machine from its manufacturer and model.
    /// </summary>
    public class MachineHeuristics
    {
        /// <summary>
        /// How the machine matched the catalog.
        /// </summary>
        public enum MatchTypes
        {
            /// <summary>The manufacturer is unknown.</summary>
            NoMatch,
            /// <summary>The manufacturer is known, the model is not.</summary>
            Partial,
            /// <summary>Manufacturer and model are known.</summary>
            Full
        }

        /// <summary>How the machine matched.</summary>
        public MatchTypes MatchType { get; set; }

        /// <summary>The catalog manufacturer (null when unknown).</summary>
        public MachineHeuristicsData ManufacturerData { get; set; }

        /// <summary>The catalog product line (never null for a partial or full match: key 0 when unknown).</summary>
        public MachineHeuristicsData ProductLineData { get; set; }

        /// <summary>The catalog model (null unless a full match).</summary>
        public MachineHeuristicsData ModelData { get; set; }
    }

    /// <summary>
    /// A catalog manufacturer, product line or model: its ID and name.
    /// </summary>
    public class MachineHeuristicsData
    {
        /// <summary>The catalog ID.</summary>
        public int Key { get; set; }

        /// <summary>The name.</summary>
        public string Value { get; set; }

        /// <summary>True for a laptop product line.</summary>
        public bool IsLaptop { get; set; }
    }
}
