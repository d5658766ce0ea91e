/*
 * Reboots or shuts down a local or remote Windows machine through WMI. ShutdownSystem connects to
 * the root\cimv2 namespace of the target host, takes a Win32_OperatingSystem instance, invokes the
 * method that matches the requested action, then disposes the WMI objects. The class holds no
 * state, so the constructor does nothing.
 */
using System.Management;
namespace Tallalix.Foundation.Utility
{
    public class SystemController
    {
        public SystemController()
        {
        }

        public static void ShutdownSystem(ShutdownAction sa, string hostName, string remoteAuthUser, string remoteAuthPassword)
        {
            if (hostName == null || hostName == "")
            {
                hostName = "localhost";
            }

            ManagementPath myPath = new ManagementPath("Win32_OperatingSystem");
            // For example, host srv01 gives the scope path \\srv01\root\cimv2, and an empty host
            // gives \\localhost\root\cimv2.
            ManagementScope scope = new ManagementScope("\\\\" + hostName + "\\root\\cimv2");
            // Reboot and Shutdown need the shutdown privilege to be enabled on the connection.
            scope.Options.EnablePrivileges = true;
            // WMI does not accept explicit credentials for a local connection, so credentials
            // are passed only when hostName names another machine.
            if (hostName != "localhost")
            {
                scope.Options.Username = remoteAuthUser;
                scope.Options.Password = remoteAuthPassword;
            }

            ManagementClass mc = new System.Management.ManagementClass(scope, myPath, new ObjectGetOptions());

            ManagementObjectCollection objCol = mc.GetInstances();

            ManagementObjectCollection.ManagementObjectEnumerator Enu =
                objCol.GetEnumerator();
            // Only the first instance returned is acted on.
            Enu.MoveNext();
            ManagementObject mo = (ManagementObject)Enu.Current;

            // Any other ShutdownAction value invokes nothing, but the objects below are still
            // disposed.
            switch (sa)
            {
                case Tallalix.Foundation.Utility.ShutdownAction.Reboot:
                    mo.InvokeMethod("Reboot", null);                    
                    break;
                case Tallalix.Foundation.Utility.ShutdownAction.Shutdown:
                    mo.InvokeMethod("Shutdown", null);                    
                    break;
            }
            mo.Dispose();
            objCol.Dispose();
            mc.Dispose();
        }
    }
}
