using Dalsaza.Tool.ObjectPool;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's timer, progress bar, targets and power-up buttons.
/// </summary>
public class HUD : MonoBehaviour
{
    [Header("-> Timer")]
    public RTLTextMeshPro timer_txt;
    public Image timer_img;
    public GameObject freeze_obj;

    public ProgressBar progressBar;
    public ObjectPool<TargetShower> poolTarget;

    [Header("-> Power Up")]
    public PowerUpShower powerUp_01;
    public PowerUpShower powerUp_02;

    private void Awake()
    {
        poolTarget.Init();
    }

    /// <summary>
    /// Seconds left, and the part of the level's time that is left.
    /// </summary>
    public void SetTimer(int _seconds, float _value)
    {
        timer_txt.text = _seconds / 60 + ":" + (_seconds % 60).ToString("00");
        timer_img.fillAmount = _value;
    }

    public void SetFreezTime(bool _freez)
    {
        freeze_obj.SetActive(_freez);
    }
}
