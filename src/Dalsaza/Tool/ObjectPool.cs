using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dalsaza.Tool.ObjectPool
{
    /// <summary>
    /// Reuses hidden copies of a prefab under one parent.
    /// </summary>
    [Serializable]
    public class ObjectPool<T> where T : Component
    {
        public T prefab;
        public Transform parent;

        private List<T> items = new List<T>();

        public void Init()
        {
            items = new List<T>();
        }

        public void HideAll()
        {
            for (int i = 0; i < items.Count; i++)
                items[i].gameObject.SetActive(false);
        }

        /// <summary>
        /// The first hidden item, or a new copy of the prefab; shown before it is returned.
        /// </summary>
        public T EmptyObject
        {
            get
            {
                T item = items.Find(x => !x.gameObject.activeSelf);
                if (item == null)
                {
                    item = UnityEngine.Object.Instantiate(prefab, parent);
                    items.Add(item);
                }
                item.gameObject.SetActive(true);
                return item;
            }
        }
    }
}
