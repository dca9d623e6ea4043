// Stand-in for the CandyCoded haptic feedback package: there is no device to vibrate, so it logs.
using UnityEngine;

namespace CandyCoded.HapticFeedback
{
    public static class HapticFeedback
    {
        public static void PerformHapticFeedback(int _feedbackConstant) => Debug.Log("Vibrate: " + _feedbackConstant);
    }
}

namespace CandyCoded.HapticFeedback.Android
{
    public static class HapticFeedbackConstants
    {
        public const int VIRTUAL_KEY = 1;
        public const int CLOCK_TICK = 4;
        public const int CONFIRM = 16;
    }
}
