/*
 * Reports the connectivity plugin's current state and passes ConnectivityChanged subscriptions
 * straight through to the plugin object, so handlers are attached there rather than to this
 * service.
 */
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace Doaa.Services.General
{
    public class ConnectionService : IConnectionService
    {
        private readonly IConnectivity connectivity = CrossConnectivity.Current;

        public bool IsConnected => connectivity.IsConnected;

        public event ConnectivityChangedEventHandler ConnectivityChanged
        {
            add { connectivity.ConnectivityChanged += value; }
            remove { connectivity.ConnectivityChanged -= value; }
        }
    }
}
