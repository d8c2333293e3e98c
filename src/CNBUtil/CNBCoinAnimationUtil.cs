/*
 * Flies a temporary object from one transform's local position to the other's over 0.6 seconds. It
 * then removes the object, pulses the package's coin or diamond counter and calls done.
 * SetUpdate(true) keeps the flight running when timeScale is zero.
 */
using System;
using CNBWindow;
using DG.Tweening;
using UnityEngine;

namespace CNBUtil
{
    public enum AnimationType
    {
        coin,
        diamond,
    }

    public static class CNBCoinAnimationUtil
    {
        private const float FlightTime = 0.6f;

        /// <summary>
        /// A burst flies from one object to the other, then the package's counter of that type
        /// pulses and done runs.
        /// </summary>
        public static void BlastParticleEffect(Transform from, Transform to, Action done, AnimationType type)
        {
            GameObject burst = new GameObject(type + "Burst");
            // Only x is animated, so the burst keeps from's local y and z for the whole flight.
            burst.transform.localPosition = from.localPosition;
            DOTween.Sequence().Append(burst.transform.DOLocalMoveX(to.localPosition.x, FlightTime)).AppendCallback(() =>
            {
                UnityEngine.Object.Destroy(burst);
                if (type == AnimationType.coin)
                {
                    MonoSingleton<CNBUserPackage>.Instance.CoinScaleAnimation();
                }
                else
                {
                    MonoSingleton<CNBUserPackage>.Instance.DiamondScaleAnimation();
                }
                done();
            }).SetUpdate(true);
        }
    }
}
