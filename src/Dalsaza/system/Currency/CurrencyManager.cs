/*
 * Keeps each currency's count in obscured prefs under "Currency" plus the enum name, for example
 * "CurrencyCoin", and shows it on that currency's counter text. Add changes a count by writing the
 * new total and then refreshing the text. The first AddCurrency pays at once and logs a design
 * event. The second pays nothing itself: it hands the reward to the reward shower, which flies
 * icons and then calls the first. CurrencyNeeded pairs a type with an amount and reads counts,
 * icons and positions through Instance, so it needs the manager to exist.
 */
using System;
using CodeStage.AntiCheat.Storage;
using Dalsaza.Helper.Singleton;
using GameAnalyticsSDK;
using RTLTMPro;
using UnityEngine;

namespace Dalsaza.system.Currency
{
    /// <summary>
    /// -> سکه و پاور آپ های بازیکن.<- 
    /// </summary>
    public class CurrencyManager : Singleton<CurrencyManager>
    {
        /// <summary>
        /// Show and CurrencyNeeded index items by these values, so items must follow this order:
        /// items[0] is Coin and items[4] is Bottle.
        /// </summary>
        public enum CurrencyName { Coin, PowerUp_01, PowerUp_02, Time, Bottle }

        [Header("-> One for each currency name")]
        public Item[] items;

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < items.Length; i++)
                Show((CurrencyName)i);
        }

        public int GetCount(CurrencyName _name)
        {
            // A currency that was never saved reads as 0.
            return ObscuredPrefs.GetInt("Currency" + _name);
        }

        public void AddCurrency(CurrencyNeeded _need, string _category, string _item)
        {
            Add(_need.type, _need.count);
            GameAnalytics.NewDesignEvent("Currency:" + _need.type + ":" + _category + ":" + _item);
        }

        /// <summary>
        /// Flies the currency from the position to its counter, then adds it.
        /// </summary>
        public void AddCurrency(CurrencyNeeded _need, Vector3 _position, string _category, string _item)
        {
            // The full count is added when the flight ends, but at most five icons fly: a count of
            // 12 flies 5 icons and still adds 12.
            GameManager.rewardShower.Show(_need, _category, _item, _position, _need.GetPosShower, Mathf.Min(_need.count, 5));
        }

        private void Add(CurrencyName _name, int _count)
        {
            // A negative count subtracts; Use passes -count after checking Available.
            ObscuredPrefs.SetInt("Currency" + _name, GetCount(_name) + _count);
            Show(_name);
        }

        private void Show(CurrencyName _name)
        {
            if (items[(int)_name].count_txt != null)
                items[(int)_name].count_txt.text = "" + GetCount(_name);
        }

        [Serializable]
        public class Item
        {
            public Sprite icon;
            public RTLTextMeshPro count_txt;
        }

        [Serializable]
        public class CurrencyNeeded
        {
            public CurrencyName type;
            public int count;

            /// <summary>
            /// True when the saved count covers the amount: 3 coins saved covers a count of 3.
            /// </summary>
            public bool Available => Instance.GetCount(type) >= count;

            public Sprite GetSprite => Instance.items[(int)type].icon;

            /// <summary>
            /// The point the reward icons fly to.
            /// </summary>
            public Vector3 GetPosShower => Instance.items[(int)type].count_txt.transform.position;

            /// <summary>
            /// Pays the count when there is enough.
            /// </summary>
            public bool Use(string _category, string _item)
            {
                if (!Available)
                    return false;

                Instance.Add(type, -count);
                GameAnalytics.NewDesignEvent("Use:" + type + ":" + _category + ":" + _item);
                return true;
            }
        }
    }
}
