// A plain stand-in for the ad service, which is not rebuilt: it only prints that an interstitial was shown.
using System;

public class AdsManager
{
	static AdsManager shared = new AdsManager();

	public static AdsManager SharedObject() { return shared; }

	public void ShowAdmobInterstitial() { Console.WriteLine("ad: interstitial shown"); }
}
