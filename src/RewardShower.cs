/*
 * Takes icons from a pool and moves them in a straight line from one point to another over
 * duration seconds. It then deactivates them and either runs the caller's action or adds the
 * currency through CurrencyManager. Each call starts its own coroutine, so several flights can run
 * at once.
 */
using System.Collections;
using System.Collections.Generic;
using Dalsaza.system.Currency;
using Dalsaza.Tool.ObjectPool;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// -> پرواز آیکون جایزه تا شمارنده.<- 
/// </summary>
public class RewardShower : MonoBehaviour
{
    public ObjectPool<Image> poolIcon;
    [Header("-> Seconds of one flight")]
    public float duration = 0.5f;

    private void Awake()
    {
        poolIcon.Init();
    }

    /// <summary>
    /// Flies the icons; at the end runs the action, or adds the currency when there is none.
    /// </summary>
    public void Show(CurrencyManager.CurrencyNeeded _need, string _category, string _item, Vector3 _from, Vector3 _to, int _count, UnityAction _action = null)
    {
        StartCoroutine(Fly(_need, _category, _item, _from, _to, _count, _action));
    }

    private IEnumerator Fly(CurrencyManager.CurrencyNeeded _need, string _category, string _item, Vector3 _from, Vector3 _to, int _count, UnityAction _action)
    {
        List<Image> icons = new List<Image>();
        for (int i = 0; i < _count; i++)
        {
            icons.Add(poolIcon.EmptyObject);
            icons[i].sprite = _need.GetSprite;
            icons[i].transform.position = _from;
        }

        // Each frame t grows by that frame's share of duration: with 0.5 seconds and 1/60-second
        // frames this takes about 30 frames.
        for (float t = 0; t < 1; t += Time.deltaTime / duration)
        {
            for (int i = 0; i < icons.Count; i++)
                icons[i].transform.position = Vector3.Lerp(_from, _to, t);
            yield return null;
        }

        for (int i = 0; i < icons.Count; i++)
            icons[i].gameObject.SetActive(false);

        // With no action, the currency is added here, which is how the flying AddCurrency overload
        // gets paid; an action given by the caller replaces that payment.
        if (_action != null)
            _action();
        else
            CurrencyManager.Instance.AddCurrency(_need, _category, _item);
    }
}
