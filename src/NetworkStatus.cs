/*
 * Tracks internet reachability, polling every ten seconds from Start and raising
 * NetworkStatusChanged only when the value differs from the last one seen. One provider at a time
 * may replace the platform's own reachability, and setting or removing it checks at once instead
 * of waiting for the next poll.
 */
using UnityEngine;
using System.Collections;

public class NetworkStatus : Singleton<NetworkStatus> 
{
    private const float PollingPeriod = 10.0f;

    public delegate void NetworkStatusChangedCallback();

    public event NetworkStatusChangedCallback NetworkStatusChanged;

    public NetworkReachability Reachability { get { return _reachability; } }
    
    private NetworkReachability _reachability;
    private INetworkStatusProvider   _provider;
    
    public NetworkStatus()
    {
        Log.Info("Network status started " + Application.internetReachability);
        // Seeded from the platform, so the first check raises nothing unless a provider reports a
        // different value.
        _reachability = Application.internetReachability;
    }

    public bool SetProvider(INetworkStatusProvider provider)
    {
        if (_provider != null)
        {
            return false;
        }

        _provider = provider;
        DoCheck();
        return true;
    }

    public bool UnsetProvider(INetworkStatusProvider provider)
    {
        // Only the provider currently set can remove itself; any other returns false and changes
        // nothing.
        if (_provider != provider)
        {
            return false;
        }

        _provider = null;
        DoCheck();
        return true;
    }

    private void Start()
    {
        StartCoroutine(CheckStatus());
    }

    private void DoCheck()
    {
        NetworkReachability reachability = _provider != null ? 
            _provider.GetReachability() : 
            Application.internetReachability;

        if (reachability != _reachability)
        {
            Log.Info("Network status changed from:{0} to:{1}", _reachability, reachability);
            _reachability = reachability;
            if (NetworkStatusChanged != null)
            {
                NetworkStatusChanged();
            }
        }
    }

    
    
    private IEnumerator CheckStatus()
    {
        while (true)
        {
            DoCheck();
            yield return new WaitForSeconds(PollingPeriod);
        }
    }
}
