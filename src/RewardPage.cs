using Dalsaza.system.Currency;
using Dalsaza.system.gamePlay;
using UI;
using UnityEngine.Events;

/// <summary>
/// The win and game over pages: the reward, taken as it is or doubled by an ad.
/// </summary>
public class RewardPage : PageStructure
{
    public CurrencyGroupShower_Item reward;
    public ButtonController close_btn;
    public ButtonController ad_btn;

    private UnityAction<bool> action;

    /// <summary>
    /// The action gets false when the page is closed, true when the ad was watched.
    /// </summary>
    public void Show(CurrencyManager.CurrencyNeeded _need, UnityAction<bool> _action)
    {
        action = _action;
        close_btn.onClick = delegate { Answer(false); };
        ad_btn.onClick = delegate { GameManager.ads.ShowRewarded(delegate { Answer(true); }); };
        Show();
        reward.Show(_need);
    }

    private void Answer(bool _value)
    {
        Hide();
        action(_value);
    }
}
