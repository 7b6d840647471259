// Stand-in for the Google Mobile Ads plug-in: no ad network; loading succeeds and showing or hiding an ad
// prints a line naming it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize tamanho, AdPosition posicao) { }

        public void LoadAd(AdRequest pedido) { }
        public void Show() => Motor.Mostrar("[anuncio] banner mostrado");
        public void Hide() => Motor.Mostrar("[anuncio] banner escondido");
    }

    public class InterstitialAd
    {
        bool carregado;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// Loads at once and never raises OnAdFailedToLoad or OnAdClosed, whereas the real plug-in
        /// loads asynchronously and raises these events.
        /// </summary>
        public void LoadAd(AdRequest pedido) => carregado = true;
        public bool IsLoaded() => carregado;
        public void Show() => Motor.Mostrar("[anuncio] intersticial mostrado");
    }
}

namespace GoogleMobileAds.Common
{
    // Vazio: BannerManager importa este namespace.
    class Vazio { }
}
