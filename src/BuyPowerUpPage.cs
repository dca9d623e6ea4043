/*
 * Shows the price of one power-up entry and enables Buy only when that price is available. Buy
 * spends the price, adds the item through CurrencyManager and hides the page; a failed spend
 * leaves the page open.
 */
using Dalsaza.system.Currency;
using Dalsaza.system.gamePlay;
using RTLTMPro;
using UnityEngine.UI;

/// <summary>
/// Buys one power-up with coins when none is left.
/// </summary>
public class BuyPowerUpPage : PageStructure
{
    public Image icon;
    public RTLTextMeshPro price_txt;
    public ButtonController buy_btn;
    public ButtonController close_btn;

    private Config.Item item;

    public void Show(Config.Item _item)
    {
        item = _item;
        icon.sprite = _item.item.GetSprite;
        price_txt.text = "" + _item.price.count;
        buy_btn.btn.interactable = _item.price.Available;
        // Assigning rather than adding replaces the action left by an earlier Show, so a click
        // never buys a previously shown item.
        buy_btn.onClick = Buy;
        close_btn.onClick = Hide;
        Show();
    }

    private void Buy()
    {
        if (item.price.Use("Shop", "PowerUp"))
        {
            CurrencyManager.Instance.AddCurrency(item.item, "Shop", "PowerUp");
            Hide();
        }
    }
}
