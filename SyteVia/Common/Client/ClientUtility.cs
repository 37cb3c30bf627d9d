using SyteVia.ClientUpdater.Library;

namespace SyteVia.Common.Client
{
    /// <summary>
    /// Helpers of the client programs: the debug request ("/debug" on the command line, or a listed debug machine).
    /// </summary>
    public static class ClientUtility
    {
        /// <summary>
        /// Pauses for a debugger to be attached when debugging is requested.
        /// </summary>
        public static void PauseForDebugRequested(string caption)
        {
            // The caption is passed unchanged to UpdaterHelper.WaitForDebugger.
            UpdaterHelper.WaitForDebugger(caption);
        }

        /// <summary>
        /// Appends the debug argument to a command line when debugging is requested.
        /// </summary>
        public static string AppendDebugRequestedString(string arguments)
        {
            // Callers must use the returned string, because the string passed in cannot be
            // changed.
            return UpdaterHelper.AppendDebugArgument(arguments);
        }
    }
}
