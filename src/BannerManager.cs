/*
 * Creates an AdMob banner anchored to the bottom of the screen when the scene starts, then shows
 * it, and requests it again if loading fails. requestBanner must run before showBanner, hideBanner
 * or the handler subscription, since each of them uses bannerAd.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds.Common;

public class BannerManager : MonoBehaviour {

	private BannerView bannerAd;

	[SerializeField]
	private string bannerID = "YOUR_ADMOB_BANNER_UNIT_ID";

	void Start () {
		requestBanner ();
		showBanner ();

		this.bannerAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
	}

	public void requestBanner(){
		AdRequest requestBannerAd = new AdRequest.Builder ().Build ();
		//AD BAnner
		this.bannerAd = new BannerView (bannerID, AdSize.Banner, AdPosition.Bottom);
		this.bannerAd.LoadAd (requestBannerAd);
	}

	public void showBanner(){
		this.bannerAd.Show ();
	}

	public void hideBanner(){
		this.bannerAd.Hide ();
	}

	/// <summary>
	/// Each failure builds and loads a fresh BannerView through requestBanner.
	/// </summary>
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		requestBanner ();
	}
}
