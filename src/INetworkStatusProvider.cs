/*
 * Provides the current network reachability as a Unity NetworkReachability value.
 */
using UnityEngine;

public interface INetworkStatusProvider
{
	NetworkReachability GetReachability();
}
