// Stand-in for Xam.Plugin.Connectivity (not served here): whether this machine has a network
// interface up, and an event when that changes.
using Plugin.Connectivity.Abstractions;
using System;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    /// <summary>
    /// This interface has only IsConnected and ConnectivityChanged, unlike the plugin's, which also
    /// reports connection types, bandwidths and reachability.
    /// </summary>
    public interface IConnectivity
    {
        bool IsConnected { get; }

        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; set; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation : IConnectivity
    {
        public ConnectivityImplementation()
        {
            NetworkChange.NetworkAvailabilityChanged += (s, e) =>
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = e.IsAvailable });
        }

        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

        public event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}
