/*
 * A config asset that lists every language asset and picks the active one through a saved number
 * named Language, which Init must load before any lookup. Text keys are enums whose integer value
 * packs a category and a word position.
 */
using Dalsaza.Tool.Number;
using UnityEngine;


namespace Dalsaza.system.Language
{
    [CreateAssetMenu(menuName = "Dalsaza/Language/Main Data", fileName = "Language_Config")]
    public class LanguageMainData : ScriptableObject
    {
        public string[] materials;
        public LanguageData[] datas;
        public Category[] categories;

        public Number.SaveNumber index;

        public LanguageData nowData
        {
            get
            {

                return datas[(int)index.value];
            }
        }

        int value;
        int indexCategory;
        int indexItem;
        public void Init()
        {
            index.Init("Language");
        }

        public string GetString(System.Enum _data)
        {
            // An enum's hash code is its integer value, so key 2015 reads category 2, word 15; a
            // category past 999 words would spill into the next category's range.
            value = _data.GetHashCode();
            indexCategory = value / 1000;
            indexItem = value % 1000;
            return nowData.categories[indexCategory].words[indexItem].value.Replace('_',' ');
        }
        public void SetString(System.Enum _data,string _value)
        {
            value = _data.GetHashCode();
            indexCategory = value / 1000;
            indexItem = value % 1000;
            nowData.categories[indexCategory].words[indexItem].value = _value ;
        }


        [System.Serializable]
        public class Category
        {
            public string name;
            [NonReorderable]
            public string[] words;
        }



    }
}
