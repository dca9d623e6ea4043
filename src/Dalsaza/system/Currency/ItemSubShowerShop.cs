using UI;

namespace Dalsaza.system.Currency
{
    /// <summary>
    /// One reward slot of a shop item.
    /// </summary>
    public class ItemSubShowerShop : CurrencyGroupShower_Item
    {
        public void Init(CurrencyManager.CurrencyNeeded _need)
        {
            gameObject.SetActive(true);
            Show(_need);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
