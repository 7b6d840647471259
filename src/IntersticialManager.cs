/*
 * Shows an interstitial ad about every 15 seconds of frame time. Start creates the ad from
 * intersticialID, requests one and subscribes the failure and close handlers. Update adds
 * Time.deltaTime to timer and calls showIntersticial once it exceeds 15, and closing an ad resets
 * timer so the count restarts after dismissal.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class IntersticialManager : MonoBehaviour
{


    private InterstitialAd intersticialAD;

    private double timer;

    [SerializeField]
    private string intersticialID = "ca-app-pub-0000000000000000/0000000000";

    // Use this for initialization
    void Start()
    {
        intersticialAD = new InterstitialAd(intersticialID);

        requestIntersticial();

        intersticialAD.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        intersticialAD.OnAdClosed += HandleOnAdClosed;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 15)
        {
            showIntersticial();
            timer = 0;
        }
        else
        {

            timer += Time.deltaTime;
        }
    }

    public void requestIntersticial()
    {

        AdRequest intersticialRequest = new AdRequest.Builder().Build();
        intersticialAD.LoadAd(intersticialRequest);
    }

    public void showIntersticial()
    {
        if (intersticialAD.IsLoaded())
        {
            intersticialAD.Show();
        }
        else
        {
            // When no ad is loaded, a new request is made before Show is called.
            requestIntersticial();
            intersticialAD.Show();
        }


    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (intersticialAD.IsLoaded())
        {

            showIntersticial();
        }
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {

        timer = 0;
    }

}
