using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Runs the action that its owner sets when the button is clicked.
/// </summary>
public class ButtonController : MonoBehaviour
{
    public Button btn;
    public UnityAction onClick;

    private void Awake()
    {
        btn.onClick.AddListener(Click);
    }

    private void Click()
    {
        if (onClick != null)
            onClick();
    }
}
