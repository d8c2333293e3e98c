/*
 * Four statuses with implicit values 0 to 3, in declared order.
 */
using CNBData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    public enum MainBottomStatus
    {
        UpSpeed,
        UpDamege,
        UpCoin,
        UpOffline,
    }
}
