// Stand-in for the CodeStage anti-cheat toolkit: the same API over plain values; nothing is encoded.
using UnityEngine;

namespace CodeStage.AntiCheat.Storage
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string _key, int _default = 0) => PlayerPrefs.GetInt(_key, _default);
        public static void SetInt(string _key, int _value) => PlayerPrefs.SetInt(_key, _value);
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        float value;
        public static implicit operator ObscuredFloat(float _value) => new ObscuredFloat { value = _value };
        public static implicit operator float(ObscuredFloat _value) => _value.value;
    }

    public struct ObscuredInt
    {
        int value;
        public static implicit operator ObscuredInt(int _value) => new ObscuredInt { value = _value };
        public static implicit operator int(ObscuredInt _value) => _value.value;
    }
}
