/*
 * One reward slot of the spinner, showing the reward icon and count from its package and a
 * completed mark once claimed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RTLTMPro;
using static Dalsaza.system.Spiner.CustomEvent;

namespace Dalsaza.system.Spiner
{
    public class ItemSpiner : MonoBehaviour
    {
        public Image compeleted_img;
        public Image icon_img;
        public RTLTextMeshPro txt_shower;
        public package package;
        public float DefaultPos;
        /// <summary>
        /// Persisted in PlayerPrefs under the object's name, so two slots with the same name share
        /// their claim; a missing key reads 0, which counts as unclaimed.
        /// </summary>
        public bool claim
        {
            get
            {
                return PlayerPrefs.GetInt(name) == 1;
            }
            set
            {
                PlayerPrefs.SetInt(name, value ? 1 : 0);
            }
        }

        public void Show()
        {
            // Claimed slots show the completed image instead of the count text.
            if (claim == true)
            {
                compeleted_img.gameObject.SetActive(true);
                txt_shower.gameObject.SetActive(false);
            }
            else
            {
                compeleted_img.gameObject.SetActive(false);
                txt_shower.gameObject.SetActive(true);
            }
            icon_img.sprite = package.reward.GetSprite;
            txt_shower.text = "" + package.reward.count;
        }

        public void Claim()
        {
            claim = true;
        }

        public void ResetData()
        {
            claim = false;
        }
    }
}
