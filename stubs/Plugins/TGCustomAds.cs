// Stand-in for the TGCustomAds ad service: it shows no ad. It logs that one was asked for, then
// calls its delegate back as an ad that opens and closes.
using UnityEngine;

public class TGCustomAds : MonoBehaviour
{
    private GameObject m_delegate;

    public void SetDelegate(GameObject listener)
    {
        m_delegate = listener;
    }

    public void ShowInterstitial()
    {
        Debug.Log("Ad: an interstitial was asked for (none is shown)");
        if (m_delegate)
        {
            m_delegate.SendMessage("OnCustomCustomFullScreenAdsStartedFromTGCustomAds");
            m_delegate.SendMessage("OnCustomCustomFullScreenAdsClosedFromTGCustomAds");
        }
    }
}
