/*
 * Shows a level's reward and fills a bar from a percentage: UpdateValue(45.7) gives a fill of
 * 0.457 and the text "45%", because the cast truncates.
 */
using Dalsaza.system.Currency;
using RTLTMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Image fill_img;
    public RTLTextMeshPro value_txt;
    public CurrencyGroupShower_Item reward;

    public void Init(CurrencyManager.CurrencyNeeded _reward)
    {
        reward.Show(_reward);
    }

    public void UpdateValue(float _percent)
    {
        fill_img.fillAmount = _percent / 100;
        value_txt.text = (int)_percent + "%";
    }
}
