/*
 * Exposes one LanguageMainData asset as a scene-wide singleton. Awake registers the singleton and
 * runs Init on the data, and OnEnable runs it again. Each lookup below forwards to the language
 * that the data currently selects.
 */
using Dalsaza.Helper.Singleton;
using TMPro;
using UnityEngine;

namespace Dalsaza.system.Language
{
    public class LanguageController : Singleton<LanguageController>
    {
        public LanguageMainData data;

        public void Awake()
        {
            base.Awake();
            OnEnable();
        }

        public void OnEnable()
        {
            data.Init();
        }

        public string GetString(System.Enum _data)
        {
            return data.GetString(_data);
        }

        public TMP_FontAsset GetFont(System.Enum _data)
        {
            // The enum argument is ignored, so every key gets the current language's single font.
            return data.nowData.font;
        }

        public Material GetMaterial(System.Enum _data)
        {
            return data.nowData.materials[_data.GetHashCode()].material;
        }

        internal void SetString(System.Enum _data, string _value)
        {
            data.SetString(_data, _value);
        }
    }
}
