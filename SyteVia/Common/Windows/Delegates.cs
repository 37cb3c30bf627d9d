namespace SyteVia.Common.Windows
{
    /// <summary>
    /// Called with a new on/off state (used to marshal state changes onto the UI thread).
    /// </summary>
    public delegate void StateChangedHandler(bool state);

    /// <summary>
    /// Called with a message to show (used to marshal messages onto the UI thread).
    /// </summary>
    public delegate void StatusMessageHandler(string message);
}
