// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): prints each event it is sent.
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>
        /// Only writes a log line here, while the SDK reads its settings and starts sending events.
        /// </summary>
        public static void Initialize()
        {
            Host.Write("[analytics] initialized");
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Host.Write(string.Format(CultureInfo.InvariantCulture, "[analytics] design {0} {1}", eventName, eventValue));
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Host.Write(string.Format(CultureInfo.InvariantCulture, "[analytics] business {0} {1} {2} {3} {4}", currency, amount, itemType, itemId, cartType));
        }
    }
}
