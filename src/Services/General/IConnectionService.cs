/*
 * Exposes the current connectivity state and an event raised when it changes; DoaaBLL reads
 * IsConnected.
 */
using Plugin.Connectivity.Abstractions;

namespace Doaa.Services.General {
	public interface IConnectionService {
		bool IsConnected { get; }

		event ConnectivityChangedEventHandler ConnectivityChanged;
	}
}
