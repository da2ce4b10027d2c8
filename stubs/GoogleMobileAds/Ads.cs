// Stand-in for the mobile ad SDK and its ad service: nothing is shown. A load answers on a later
// frame of the engine, as the real callbacks arrive later; every load, show and removal is
// printed and recorded in AdService.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class AdService
    {
        public static readonly List<string> Log = new List<string>();
        /// <summary>Set only by a test: loads then answer that they failed.</summary>
        public static bool FailLoads;
        public static readonly List<BannerView> Banners = new List<BannerView>();

        internal static void Record(string line)
        {
            Log.Add(line);
            Console.WriteLine("[ads] " + line);
        }
    }

    public class CustomNativeTemplateAd { }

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

    public enum AdPosition { Bottom, BottomLeft }

    public class BannerView
    {
        readonly string unitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unitId = adUnitId;
            this.position = position;
        }

        /// <summary>The banner is up from its load until Destroy.</summary>
        public void LoadAd(AdRequest request)
        {
            // The SDK shows a banner only once its load completes; this stub puts it up at once.
            AdService.Banners.Add(this);
            AdService.Record("banner " + unitId + " shown at " + position);
        }

        public void Destroy()
        {
            if (AdService.Banners.Remove(this)) AdService.Record("banner " + unitId + " removed");
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId) { unitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            AdService.Record("interstitial " + unitId + " requested");
            Engine.Later(() =>
            {
                // With FailLoads set the interstitial stays silent; the SDK would raise a
                // failed-to-load event, which this stub lacks.
                if (AdService.FailLoads) return;
                AdService.Record("interstitial " + unitId + " loaded");
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show() { AdService.Record("interstitial " + unitId + " shown"); }

        public void Destroy()
        {
            OnAdLoaded = null;
            AdService.Record("interstitial " + unitId + " destroyed");
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        string unitId;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            unitId = adUnitId;
            AdService.Record("rewarded video " + unitId + " requested");
            Engine.Later(() =>
            {
                if (AdService.FailLoads)
                {
                    AdService.Record("rewarded video " + unitId + " failed to load");
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network" });
                    return;
                }
                AdService.Record("rewarded video " + unitId + " loaded");
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>The viewer watches to the end: the reward, then the close.</summary>
        public void Show()
        {
            AdService.Record("rewarded video " + unitId + " shown");
            // The SDK raises these only after the viewer has watched and closed the video; this
            // stub fires reward then close at once, inside Show.
            OnAdRewarded?.Invoke(this, new Reward { Type = "video", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
