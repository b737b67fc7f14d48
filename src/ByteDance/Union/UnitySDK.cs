/*
 * Declares the callback contracts that the Pangle ad plugin calls back into, plus enums naming ad
 * slot kinds and orientations. Most ad formats come in pairs. A load listener gets either OnError,
 * with a code and message, or the loaded ad object, and a separate interaction listener then
 * receives show, click, close and video events for that ad. Implementers must supply every member.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// Reports the progress of an app download, identified by file and app name. Progress is
    /// currBytes over totalBytes: 512 of 2048 means 25 percent. The finished and installed
    /// callbacks no longer carry currBytes.
    /// </summary>
    public interface IAppDownloadListener
    {
        void OnIdle();

        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);

        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);

        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);

        void OnDownloadFinished(long totalBytes, string fileName, string appName);

        void OnInstalled(string fileName, string appName);
    }

    public interface IBannerAdInteractionListener
    {
        /// <summary>
        /// The banner and splash click and show callbacks pass an int type whose values are not
        /// defined here.
        /// </summary>
        void OnAdClicked(int type);
        void OnAdShow(int type);
    }

    public interface IBannerAdListener
    {
        void OnError(int code, string message);
        void OnBannerAdLoad(BannerAd ad);
    }

    public interface IDislikeInteractionListener
    {
        /// <summary>
        /// A chosen dislike reason arrives as its position together with its text.
        /// </summary>
        void OnSelected(int position, string value);

        void OnCancel();

        void OnRefuse();
    }

    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);
        /// <summary>
        /// Draw-feed and feed loads deliver a list of ads rather than a single ad.
        /// </summary>
        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }

    public interface IExpressAdInteractionListener
    {
        void OnAdViewRenderSucc(ExpressAd ad, float width, float height);
        void OnAdViewRenderError(ExpressAd ad, int code, string message);
        void OnAdShow(ExpressAd ad);
        void OnAdClicked(ExpressAd ad);
        void OnAdClose(ExpressAd ad);
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        /// <summary>
        /// Unlike the feed listeners, this one takes a concrete List of ads.
        /// </summary>
        void OnExpressAdLoad(List<ExpressAd> ads);
    }

    public interface IFeedAdListener
    {
        void OnError(int code, string message);
        void OnFeedAdLoad(IList<FeedAd> ads);
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnSkippedVideo();
        void OnVideoError();
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);

        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);

        /// <summary>
        /// The cached callback carries no ad, so an implementer must keep the object received by a
        /// load callback in order to show it.
        /// </summary>
        void OnFullScreenVideoCached();

        /// <summary>
        /// There are two separate load callbacks, for plain and for express ads, so a listener has
        /// to handle whichever one arrives.
        /// </summary>
        void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad);
    }

    public interface IInteractionAdInteractionListener
    {
        void OnAdClicked();
        void OnAdShow();
        void OnAdDismiss();
    }

    public interface IInteractionAdListener
    {
        void OnError(int code, string message);
        void OnInteractionAdLoad(InteractionAd ad);
    }

    public interface INativeAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// The native ad arrives together with a raw AndroidJavaObject, which ties this callback to
        /// the Android bridge.
        /// </summary>
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        /// <summary>
        /// Reward verification passes a success flag together with the reward amount and reward
        /// name.
        /// </summary>
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
    }

    public interface ISplashAdInteractionListener
    {
        void OnAdClicked(int type);
        void OnAdShow(int type);
        void OnAdSkip();
        void OnAdTimeOver();
        void OnAdClose();
    }

    public interface ISplashAdListener
    {
        void OnError(int code, string message);
        void OnSplashAdLoad(BUSplashAd ad);
    }

    /// <summary>
    /// Playback events for video inside a feed ad. Each callback names the FeedAd it concerns, so
    /// one listener can serve several ads.
    /// </summary>
    public interface IVideoAdListener
    {
        void OnVideoLoad(FeedAd feedAd);
        void OnVideoError(int errorCode, int extraCode);
        void OnVideoAdStartPlay(FeedAd feedAd);
        void OnVideoAdPaused(FeedAd feedAd);
        void OnVideoAdContinuePlay(FeedAd feedAd);
    }

    /// <summary>
    /// Values follow declaration order, Banner being 0 and DrawFeed 7, so reordering changes any
    /// value stored or passed as an int.
    /// </summary>
    public enum AdSlotType
    {
        Banner,
        InteractionAd,
        Splash,
        CachedSplash,
        Feed,
        RewardVideo,
        FullScreenVideo,
        DrawFeed
    }

    public enum AdOrientation
    {
        Vertical,
        Horizontal
    }
}
