/*
 * Runs the in-app store page on the Myket billing plugin. Show calls Init, which binds each
 * configured item to its row and sets the static Instance, then StartMarket, which initializes the
 * plugin, subscribes the plugin events once and queries the inventory for every item name. A
 * purchase is consumed as soon as it succeeds. A successful consume then either grants an item's
 * rewards or runs a callback, depending on which Purchuse overload last set buySpecialItem. Hide
 * unbinds the service, and in the editor the store is bypassed and the outcome applied at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Dalsaza.system.Currency;
using RTLTMPro;
using MyketPlugin;
using UnityEngine.Events;
using Dalsaza.system.gamePlay;
using CodeStage.AntiCheat.ObscuredTypes;
using static MyketPlugin.IABEventManager;
using GameAnalyticsSDK;

namespace Dalsaza.system.Shop
{
    public class ShopManager : PageStructure
    {

        /// <summary>
        /// Only its name is used, sent as an analytics design event in Start.
        /// </summary>
        [SerializeField] StoreType storeType;
        public static ShopManager Instance;
        /// <summary>
        /// Each Item name is both the store product id queried in StartMarket and the key that
        /// AddReward matches against.
        /// </summary>
        public Item[] items;
        public Sprite telegramIcon;
        public Sprite rialIcon;
        public ButtonController back_btn;
        readonly List<string> itemsList = new List<string>();
        /// <summary>
        /// Guards the event subscriptions so repeated Show calls do not attach the same handlers
        /// again and grant rewards more than once.
        /// </summary>
        bool initMyket;

        public bool active;

        /// <summary>
        /// Product id of the last purchase or inventory entry sent for consumption; AddReward looks
        /// up the item by this value rather than by the consumed purchase.
        /// </summary>
        public string packagename;
        /// <summary>
        /// True for item purchases and false for callback purchases; OnMyketConsumePurchase
        /// branches on it.
        /// </summary>
        public bool buySpecialItem;
        UnityAction actionBuySpecialItem;

        string package;

        const string key = "YOUR_MYKET_PUBLIC_KEY";

        public override void Init()
        {
            base.Init();

            back_btn.onClick = Hide;

            GameManager.shop = this;

            for (int i = 0; i < items.Length; i++)
            {
                items[i].Init(rialIcon);
            }
            // Set after the items are initialized; rows reach ShopManager.Instance only from Buy,
            // which runs after Show has called Init.
            Instance = this;
        }

        void Awake()
        {
        }

        public void Start()
        {
            GameAnalytics.NewDesignEvent($"{storeType}");
        }

        public override void Show()
        {
            Init();
            base.Show();
            StartMarket();
        }

        public void StartMarket()
        {
            active = true;
            MyketIAB.init(key);

            itemsList.Clear();

            for (int i = 0; i < items.Length; i++)
            {
                itemsList.Add(items[i].name);
            }

            if (!initMyket)
            {
                MyketPlugin.IABEventManager.purchaseSucceededEvent += OnMyketPurchaseSucceeded;
                MyketPlugin.IABEventManager.consumePurchaseSucceededEvent += OnMyketConsumePurchase;
                MyketPlugin.IABEventManager.queryInventorySucceededEvent += LoadedInvetory;
                initMyket = true;
            }
            MyketIAB.queryInventory(itemsList.ToArray());
        }

        public void ChekAddItem()
        {
        }

        public void AddReward(string _package, string _category , string _item)
        {
            // If several items share a name, the last match wins; an unknown name grants nothing
            // and logs no analytics.
            int index = -1;

            for (int i = 0; i < items.Length; i++)
            {
                if (_package == items[i].name)
                {
                    index = i;
                }
            }
            if (index == -1)
            {
                return;
            }

            // The last argument to the reward shower grows with the amount: above 10000 gives 20,
            // above 1000 gives 10, above 100 gives 6, above 10 gives 4, above 5 gives 2, otherwise
            // 1; e.g. 500 coins passes 6.
            for (int i = 0; i < items[index].reward.Length; i++)
            {
                if (items[index].reward[i].count > 10000)
                {
                    GameManager.rewardShower.Show(items[index].reward[i], _category, _item, items[index].item.transform.position, items[index].reward[i].GetPosShower, 20);
                }
                else if (items[index].reward[i].count > 1000)
                {
                    GameManager.rewardShower.Show(items[index].reward[i], _category, _item, items[index].item.transform.position, items[index].reward[i].GetPosShower, 10);
                }
                else if (items[index].reward[i].count > 100)
                {
                    GameManager.rewardShower.Show(items[index].reward[i], _category, _item, items[index].item.transform.position, items[index].reward[i].GetPosShower, 6);
                }
                else if (items[index].reward[i].count > 10)
                {
                    GameManager.rewardShower.Show(items[index].reward[i], _category, _item, items[index].item.transform.position, items[index].reward[i].GetPosShower, 4);
                }
                else if (items[index].reward[i].count > 5)
                {
                    GameManager.rewardShower.Show(items[index].reward[i], _category, _item, items[index].item.transform.position, items[index].reward[i].GetPosShower, 2);
                }
                else
                {
                    GameManager.rewardShower.Show(items[index].reward[i], _category, _item, items[index].item.transform.position, items[index].reward[i].GetPosShower, 1);
                }
                print(JsonUtility.ToJson(items[index].reward[i]));

            }
            GameAnalyticsSDK.GameAnalytics.NewBusinessEvent("Purchuse : ", (int)items[index].price, "Id : ", items[index].name, "Rial");
            GameAnalyticsSDK.GameAnalytics.NewBusinessEvent("USD", (int)items[index].price, "Coin Pack", items[index].name, "Game Play");
        }

        public override void UpdateAction(GameManager.State _state)
        {
            base.UpdateAction(_state);
        }

        public override void Hide()
        {
            base.Hide();
            StopMarket();
        }

        public void StopMarket()
        {
            // Unbinding happens only after StartMarket has set active, so a Hide before any Show
            // does not touch the plugin.
            if (active)
            {
                MyketIAB.unbindService();
            }
            active = false;
        }

        public void Purchuse(Item _item)
        {
            buySpecialItem = true;
            print("Purchuse");
            // In the editor the store call is skipped and rewards are granted at once, with empty
            // category and item labels.
            if (Application.isEditor)
            {
                AddReward(_item.item.name, "" , "");
                return;
            }
            print(_item);
            print("Purchuse _ Myket");
            MyketIAB.purchaseProduct(_item.name);
        }

        public void Purchuse( string _package ,  UnityAction _action)
        {
            package = _package;
            buySpecialItem = false;
            actionBuySpecialItem = _action;
            print("Purchuse");
            if (Application.isEditor)
            {
                _action.Invoke();
                return;
            }
            print(_package);
            print("Purchuse _ Myket");
            MyketIAB.purchaseProduct(_package);
        }


        public void LoadedInvetory(List<MyketPurchase> _inventory, List<MyketSkuInfo> _data)
        {
            print("Invertoty ->" + JsonUtility.ToJson(_inventory));
            print("Data ->" + JsonUtility.ToJson(_data));

            // Every product id in the returned SKU list is sent for consumption, and packagename
            // ends as the last one. Each successful consume then goes through
            // OnMyketConsumePurchase.
            for (int i = 0; i < _data.Count; i++)
            {
                packagename = _data[i].ProductId;
                MyketIAB.consumeProduct(_data[i].ProductId);
            }
        }
        public void OnMyketPurchaseSucceeded(MyketPurchase purchase)
        {
            print("OnMyketPurchaseSucceeded");
            packagename = purchase.ProductId;
            MyketIAB.consumeProduct(purchase.ProductId);
        }
        public void OnMyketConsumePurchase(MyketPurchase purchase)
        {
            print("OnMyketConsumePurchase");
            // Callback purchases run the stored action and log a fixed price of 29900 instead of
            // an item price.
            if (!buySpecialItem)
            {
                actionBuySpecialItem.Invoke();
                GameAnalyticsSDK.GameAnalytics.NewBusinessEvent("USD", 29900, "Coin Pack", package, "Game Play");
                return;
            }
            print(JsonUtility.ToJson(purchase));
            // The reward lookup uses packagename, set by the purchase or inventory handler; the
            // purchase's own id is passed only as the item label.
            AddReward(packagename, "IAP" ,purchase.ProductId);
        }
        public void OnMyketError(string obj)
        {

        }

        void OnApplicationQuit()
        {
            IABEventManager.purchaseSucceededEvent -= OnMyketPurchaseSucceeded;
            IABEventManager.consumePurchaseSucceededEvent -= OnMyketConsumePurchase;
            IABEventManager.queryInventorySucceededEvent -= LoadedInvetory;
        }

        /// <summary>
        /// Replaces in place every element that contains the search text with the replacement line
        /// and returns the same array.
        /// </summary>
        string[] ChangeFile(string[] data, string _findString, string _replaceString)
        {
            int index = -1;
            for (int i = 0; i < data.Length && index == -1; i++)
            {
                if (data[i].Contains(_findString))
                {
                    data[i] = _replaceString;
                }
            }
            return data;
        }

        enum StoreType
        {
            CafeBazaar,
            Myket,
            PlayStore,
            Telegram,
        }

        #region About Class

        [Serializable]
        public class Item
        {
            public string name;
            public Sprite icon;
            public ObscuredFloat price;
            public ObscuredInt priceTelegram;
            public CurrencyManager.CurrencyNeeded[] reward;
            public ItemShopController item;
            public bool Bestselling;
            public void Init(Sprite _sprite)
            {
                item.Init(this, _sprite);
            }
        }


        #endregion

    }
}
