// Stand-in for the ad service's AdMobManager: it shows nothing and logs that an ad was asked for.
using UnityEngine;

public class AdMobManager
{
    public static readonly AdMobManager instance = new AdMobManager();

    public void show()
    {
        Debug.Log("AdMobManager: ad requested (stand-in, nothing shown)");
    }
}
