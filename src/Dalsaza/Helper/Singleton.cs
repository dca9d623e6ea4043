using UnityEngine;

namespace Dalsaza.Helper.Singleton
{
    /// <summary>
    /// -> دسترسی سراسری به تنها نمونهٔ صحنه.<- 
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance;

        protected virtual void Awake()
        {
            Instance = this as T;
        }
    }
}
