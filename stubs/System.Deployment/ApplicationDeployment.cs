// Stand-in for System.Deployment.Application.ApplicationDeployment (ClickOnce), which Mono's System.Deployment.dll
// lacks: the client is compiled with this file instead of the System.Deployment reference. Nothing here is
// deployed by ClickOnce.
namespace System.Deployment.Application
{
    /// <summary>
    /// The ClickOnce deployment of the running program: there is none.
    /// </summary>
    internal class ApplicationDeployment
    {
        /// <summary>Gets whether the program was deployed by ClickOnce: never.</summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>Gets the deployment of the program; there is none to get.</summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("The program was not deployed by ClickOnce."); }
        }

        /// <summary>Gets whether the deployment runs for the first time.</summary>
        public bool IsFirstRun
        {
            get { return false; }
        }
    }
}
