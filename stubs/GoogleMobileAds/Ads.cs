// Plain stand-in for the Google Mobile Ads service: no ad is requested or shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}

// Added by name to a new object when an interstitial is wanted (pause, win, loss); it only logs
// that one was asked for.
public class AdmobInterstitial : MonoBehaviour
{
	void Start()
	{
		Debug.Log("ad stand-in: interstitial asked for by " + name);
	}
}
