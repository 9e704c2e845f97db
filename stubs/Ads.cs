// Stand-ins for the game's ad manager and the StartApp back-ad SDK: no ad network is reached and no
// ad is shown; each request is printed.
using UnityEngine;

public class AdsManager
{
	static readonly AdsManager shared = new AdsManager ();
	public static AdsManager SharedObject () { return shared; }
	public void ShowBanner () { Engine.Print ("ad: banner shown"); }
	public void HideBanner () { Engine.Print ("ad: banner hidden"); }
	public void ShowAdmobInterstitial () { Engine.Print ("ad: interstitial shown"); }
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		internal static bool ready;

		/// <summary>Readies one back ad.</summary>
		public static void loadAd ()
		{
			ready = true;
			Engine.Print ("ad: back ad loaded");
		}

		/// <summary>Shows the ready back ad and answers true; with none ready, answers false.</summary>
		public static bool onBackPressed (string gameObjectName)
		{
			if (!ready)
				return false;
			ready = false;
			Engine.Print ("ad: back ad shown");
			return true;
		}
	}
}
