// Stand-in for the ad service, which is not rebuilt: no ads and no network. GameManager sends LoadInstertitials to
// it on Android, and it only logs the request.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    void LoadInstertitials()
    {
        Debug.Log("AdsManager: interstitial requested");
    }
}
