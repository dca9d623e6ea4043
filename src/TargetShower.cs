using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One target of a level: its colour and the finished bottles still needed.
/// </summary>
public class TargetShower : MonoBehaviour
{
    public Image icon;
    public RTLTextMeshPro count_txt;
    public GameObject done_obj;

    public void Show(LevelData.Target _target)
    {
        icon.sprite = _target.spr;
        done_obj.SetActive(false);
        UpdateValue(_target);
    }

    public void UpdateValue(LevelData.Target _target)
    {
        count_txt.text = "" + _target.count;
    }

    public void Complete()
    {
        done_obj.SetActive(true);
    }
}
