using System;
using System.Collections;
using UnityEngine;

namespace CNBUtil
{
    public static class CNBCoroutineUtil
    {
        /// <summary>
        /// Runs the action after the given real seconds, so it also runs while the game is paused.
        /// </summary>
        public static IEnumerator DelayAction(float seconds, Action action)
        {
            yield return new WaitForSecondsRealtime(seconds);
            action();
        }
    }
}
