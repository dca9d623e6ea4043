// Stand-in for the ad network's wrapper: there is no ad network here. Banners are logged, and a
// rewarded ad, having nothing to show, is logged and reported as watched.
using UnityEngine;
using UnityEngine.Events;

namespace Dalsaza.system.supersonic
{
    public class InterstialsManager : MonoBehaviour
    {
        public void ShowBanner() => print("Ads: banner");

        public void ShowRewarded(UnityAction _onReward)
        {
            print("Ads: rewarded ad watched");
            _onReward();
        }
    }
}
