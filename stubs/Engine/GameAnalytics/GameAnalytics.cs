// Stand-in for the GameAnalytics SDK: there is no analytics service here, each event is logged.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string _eventName) => Debug.Log("Analytics design: " + _eventName);

        public static void NewProgressionEvent(GAProgressionStatus _status, string _progression) =>
            Debug.Log("Analytics progression: " + _status + " " + _progression);

        public static void NewBusinessEvent(string _currency, int _amount, string _itemType, string _itemId, string _cartType) =>
            Debug.Log($"Analytics business: {_currency} {_amount} {_itemType} {_itemId} {_cartType}");
    }
}
