// Stand-in for the Polymer ad SDK: a rewarded ad is always ready, and a shown ad completes.
using System;
using UnityEngine;

namespace Polymer
{
    public static class PolyBaseApi
    {
        public static bool isRewardReady()
        {
            return true;
        }

        public static void showReward(string placement, Action onRewarded, Action onFailed)
        {
            Host.Write("[ad] rewarded ad shown: " + placement);
            onRewarded();
        }
    }
}
