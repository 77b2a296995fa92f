// Stand-in for the Xam.Plugin.Connectivity package (not served by the registry here): only the
// members that the app calls.
using System;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public sealed class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        /// <summary>
        /// True while this machine has a network interface up, unless the phone's setting
        /// PHONE_OFFLINE is 1 (the phone's flight mode).
        /// </summary>
        public bool IsConnected
        {
            get { return Environment.GetEnvironmentVariable("PHONE_OFFLINE") != "1" && NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
