using RTLTMPro;
using UnityEngine;

/// <summary>
/// The player's saved energy, up to a maximum.
/// </summary>
public class EnergySystem : MonoBehaviour
{
    public int max = 5;
    public RTLTextMeshPro hp_txt;

    public int hp
    {
        get { return PlayerPrefs.GetInt("Hp"); }
        set { PlayerPrefs.SetInt("Hp", value); }
    }

    public void AddHp(int _value, bool _overMax)
    {
        hp = _overMax ? hp + _value : Mathf.Max(hp, Mathf.Min(hp + _value, max));
        hp_txt.text = hp + "/" + max;
    }
}
