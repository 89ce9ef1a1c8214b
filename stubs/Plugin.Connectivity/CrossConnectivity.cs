// Replacement for the Xam.Plugin.Connectivity package, which is not served here: only the members
// the app calls. IsConnected is a real check of this machine's network interfaces.
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        /// <summary>
        /// True while an interface other than loopback or a tunnel is up.
        /// </summary>
        public bool IsConnected =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
    }
}
