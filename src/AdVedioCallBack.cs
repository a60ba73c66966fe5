using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen ads asked for by placement ("11" pause, "12" end of a level, "13" quit dialog). The
/// ad comes a moment after the request, on real time so a paused game still gets it, and a screen
/// closed before then cancels it.
/// </summary>
public class AdVedioCallBack : Singleton<AdVedioCallBack>
{
    const float DELAY_FULL_SCREEN = 1f;
    private Coroutine delayFullScreen;

    public void ShowDelayFullScreen(string placement)
    {
        CancelPauseAd();
        delayFullScreen = StartCoroutine(IShowFullScreen(placement));
    }

    public void CancelPauseAd()
    {
        if (delayFullScreen != null)
        {
            StopCoroutine(delayFullScreen);
            delayFullScreen = null;
        }
    }

    IEnumerator IShowFullScreen(string placement)
    {
        yield return new WaitForSecondsRealtime(DELAY_FULL_SCREEN);
        delayFullScreen = null;
        BPDebug.LogMessage("ShowFullScreen placement " + placement);
        if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
        {
            Singleton<IronSourceManager>.Instance.ShowInterAd();
        }
        else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
        {
            Singleton<AdmobManager>.Instance.ShowInterstitial();
        }
    }
}
