/*
 * Fills one shop row from a ShopManager item and routes its buy button back to the manager's
 * purchase flow.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using RTLTMPro;
using Dalsaza.system.Currency;
using UnityEngine.Events;

namespace Dalsaza.system.Shop
{
    public class ItemShopController : MonoBehaviour
    {

        public ButtonController buyBtn;
        public RTLTextMeshPro priceTxt;
        public ItemSubShowerShop[] countRewardTxt;
        public Image icon;
        public Image iconMoney_img;
        public GameObject bestselling;
        public ShopManager.Item item;

        internal void Init(ShopManager.Item _item, Sprite _iconMoney)
        {
            item = _item;
            icon.sprite = _item.icon;

            int count = _item.reward.Length;
            // Uses as many reward slots as the item has rewards and hides the rest; rewards beyond
            // the slot count are not shown.
            for (int j = 0; j < countRewardTxt.Length; j++)
            {
                if (j < count)
                {
                    countRewardTxt[j].Init(_item.reward[j]);
                }
                else
                {
                    countRewardTxt[j].Hide();
                }
            }
            // The price is cast to int, divided by 100 with integer division, then by 10 as a
            // float, e.g. 299000 becomes 2990 then 299, followed by a fixed currency label.
            priceTxt.text = ((int)_item.price / 100 / 10f) + " تومن";

            buyBtn.onClick = Buy;

            bestselling.SetActive(_item.Bestselling);

            iconMoney_img.sprite = _iconMoney;
            icon.SetNativeSize();
        }

        public void Buy()
        {
            print("Buy");
            ShopManager.Instance.Purchuse(item);
        }

    }
}
