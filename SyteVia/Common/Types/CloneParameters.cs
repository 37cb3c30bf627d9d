namespace SyteVia.Common.Types
{
    /// <summary>
    /// Options of a copy between two cloneable objects.
    /// </summary>
    public class CloneParameters
    {
    }
}
