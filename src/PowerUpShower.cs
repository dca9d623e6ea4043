/*
 * Drives a power-up button. SetData stores a callback and its price, then activates the object so
 * OnEnable wires the click and sets interactability. A click tries to spend the price: on success
 * the callback runs; on failure it opens the buy page or disables the button.
 */
using Dalsaza.system.Currency;
using UnityEngine;
using UnityEngine.Events;

public class PowerUpShower: MonoBehaviour
{
    public bool allowBuy;
    public ButtonController use_btn;
    public CurrencyManager.CurrencyNeeded price;
    public UnityAction action;

    void OnEnable()
    {
        use_btn.onClick = Use;
        if (allowBuy)
        {
            use_btn.btn.interactable = true;
        }
        else
        {
            // Without buying, the button is clickable only when the price is currently available.
            use_btn.btn.interactable = price.Available;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(UnityAction _action, CurrencyManager.CurrencyNeeded _price)
    {
        action = _action;
        price = _price;
        // OnEnable runs only when the object was inactive, so an already shown button keeps its
        // earlier interactable state.
        Show();
    }

    public void Use()
    {
        if (price.Use("", ""))
        {
            if (action != null)
            {
                action();
            }
        }
        else
        {
            if (allowBuy)
            {
                GameManager.buyPowerUpPage.Show(GameManager.level.config.GetItem(price));
            }
            else
            {
                use_btn.btn.interactable = false;
            }
        }
    }
}
