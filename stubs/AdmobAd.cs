// Stand-in for the AdMob ad plugin: no ad service here; each request is printed.
using System;

public class AdmobAd
{
	public enum BannerAdType { BANNER }
	public enum AdLayout { BOTTOM_CENTER }

	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() => instance;

	public void LoadBannerAd(BannerAdType type, AdLayout layout) => Console.WriteLine($"[ad] banner {type} {layout}");
	public void DestroyBannerAd() => Console.WriteLine("[ad] banner destroyed");
	public void LoadInterstitialAd(bool isHidden) => Console.WriteLine("[ad] interstitial loaded");
	public void ShowInterstitialAd() => Console.WriteLine("[ad] interstitial shown");
}
