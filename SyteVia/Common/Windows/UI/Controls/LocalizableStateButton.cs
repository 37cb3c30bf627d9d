namespace SyteVia.Common.Windows.UI.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// A push button of the skinned dialogs; the main form leaves it out of window dragging.
    /// </summary>
    public class LocalizableStateButton : Button
    {
    }
}
