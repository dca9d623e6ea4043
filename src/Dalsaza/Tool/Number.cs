using System;
using UnityEngine;

namespace Dalsaza.Tool.Number
{
    public class Number
    {
        /// <summary>
        /// A number kept in PlayerPrefs under a key; the serialized value is the default.
        /// </summary>
        [Serializable]
        public class SaveNumber
        {
            public float value;

            public void Init(string _key)
            {
                value = PlayerPrefs.GetFloat(_key, value);
            }
        }
    }
}
