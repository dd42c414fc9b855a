using UnityEngine;

public class FlurryAnalyticsListener : MonoBehaviour
{
    /// <summary>
    /// Survives scene loads, so only the first copy ever starts a session.
    /// </summary>
    private static bool _instanceFound = false;
    void Awake()
    {
        // Check for an existing copy of this object
        if (_instanceFound)
        {
            Destroy(gameObject);
            return;
        }
        _instanceFound = true;
        // Keeps the first listener alive across scene loads.
        DontDestroyOnLoad(this);

        // Create an analytics session
        FlurryAnalytics.Instance();
    }
}
