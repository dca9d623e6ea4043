/*
 * Shows an amount to pay or receive: the currency's icon, looked up through CurrencyManager, and
 * the count as text.
 */
using Dalsaza.system.Currency;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Shows a currency's icon and count.
    /// </summary>
    public class CurrencyGroupShower_Item : MonoBehaviour
    {
        public Image icon;
        public RTLTextMeshPro count_txt;

        public void Show(CurrencyManager.CurrencyNeeded _need)
        {
            icon.sprite = _need.GetSprite;
            count_txt.text = "" + _need.count;
        }
    }
}
