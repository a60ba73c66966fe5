/*
 * Decides what to show at each ad opportunity by cycling through a config with one letter per
 * step. While a saved first-open flag is set, the first calls return Nothing, and then the
 * sequence starts.
 */
using UnityEngine;

public class AdShowHandler {
	private int delayShowCount;
    AdShowAction[] _adShowAction;
    int _adShowActionIndex;
	string config = "ianiannn";
	private int maxDelayCountToEnableShowAd = 3;

	public AdShowHandler(string handler, int maxDelayCountToEnableShowAd=3){
		config = handler;
		this.maxDelayCountToEnableShowAd = maxDelayCountToEnableShowAd;
	}

    public AdShowAction GetNextAdShowAction()
    {
		// With the default limit of 3, calls 1 to 3 return Nothing and the third clears the saved
		// flag, so later sessions skip the delay.
		if (PlayerPrefs.GetInt("checkAdShowFirstOpen", 1) == 1 && delayShowCount <= this.maxDelayCountToEnableShowAd){
			delayShowCount++;
			if (delayShowCount == this.maxDelayCountToEnableShowAd)
			{
				PlayerPrefs.SetInt("checkAdShowFirstOpen", 0);
			}
			return AdShowAction.Nothing;
		}
        // Parsed lazily on first use and kept for the life of the instance.
        if (_adShowAction == null)
        {
            // Parse raw config
            string conf = config;
            _adShowAction = ParseAdShowActionConfig(conf);
        }
        AdShowAction showAction = AdShowAction.AdmobShow;
        if (_adShowAction.Length > 0)
        {
            showAction = _adShowAction[_adShowActionIndex];
        }

        // Wraps to the start, so the config repeats endlessly.
        _adShowActionIndex++;
        if (_adShowActionIndex >= _adShowAction.Length)
        {
            _adShowActionIndex = 0;
        }

        return showAction;
    }

    private AdShowAction[] ParseAdShowActionConfig(string config)
    {
        if (string.IsNullOrEmpty(config))
        {
            return new AdShowAction[] { AdShowAction.AdmobShow };
        }

        char[] data = config.ToCharArray();
        AdShowAction[] listResult = new AdShowAction[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            // 'i' gives the in-app popup, 'a' an AdMob ad, and any other character a skipped step.
            if (data[i] == 'i')
            {
                listResult[i] = AdShowAction.InappPopup;
            }
            else if (data[i] == 'a')
            {
                listResult[i] = AdShowAction.AdmobShow;
            }
            else
            {
                listResult[i] = AdShowAction.Nothing;
            }
        }

        return listResult;
    }
}
