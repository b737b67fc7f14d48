/*
 * Stand-in for the ad SDK's types that src/ByteDance/Union names and does not hold. No ad service
 * runs here: the ad classes are empty. Compiled with src/, beside the SDK's own interfaces.
 */
namespace ByteDance.Union
{
    public sealed class BannerAd { }
    public sealed class DrawFeedAd { }
    public sealed class ExpressAd { }
    public sealed class FeedAd { }
    public sealed class FullScreenVideoAd { }
    public sealed class ExpressFullScreenVideoAd { }
    public sealed class InteractionAd { }
    public sealed class NativeAd { }
    public sealed class RewardVideoAd { }
    public sealed class ExpressRewardVideoAd { }
    public sealed class BUSplashAd { }

    public sealed class DislikeInteractionCallback
    {
        private readonly IDislikeInteractionListener _listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            _listener = listener;
        }
    }
}
