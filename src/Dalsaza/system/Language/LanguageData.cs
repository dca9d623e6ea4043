/*
 * A serializable asset that holds one language: its font, a list of named materials, and
 * categories of words. LanguageMainData looks up the value strings of those words by category and
 * word index.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Dalsaza.system.Language
{
    [CreateAssetMenu(menuName = "Dalsaza/Language/Data", fileName ="Language_")]
    public class LanguageData : ScriptableObject
    {
        public TMP_FontAsset font;
        public List<Font> materials;
        public List<Category> categories;


        [System.Serializable]
        public class Category
        {
            public string name;
            [NonReorderable]
            public List<Data> words;
        }


        [System.Serializable]
        public class Font
        {
            [HideInInspector]
            public string name;
            public Material material;

        }



    }


    /// <summary>
    /// One translated entry; the lookup code reads or writes only its value.
    /// </summary>
    [System.Serializable]
    public class Data
    {
        [HideInInspector]
        public string name;
        public string value;
    }
}
