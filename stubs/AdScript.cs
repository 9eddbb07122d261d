// Stand-in for the ad service's script: ads are not shown here, so it only says that an
// interstitial ad was shown.
using UnityEngine;

public class AdScript : MonoBehaviour
{
    static AdScript uniqueInstance;

    /// <summary>Returns the scene's AdScript, or makes one on a new "AdScript" object.</summary>
    public static AdScript getInstance()
    {
        if (!uniqueInstance)
        {
            uniqueInstance = FindObjectOfType(typeof(AdScript)) as AdScript;
            if (!uniqueInstance)
                uniqueInstance = new GameObject("AdScript").AddComponent(typeof(AdScript)) as AdScript;
        }
        return uniqueInstance;
    }

    public void ShowInterstitial()
    {
        print("ad: interstitial shown");
    }
}
