/*
 * Holds the game's phase and raises OnGameStatusChange with the old and new phase after each
 * change. LoadGame also bumps today's load count. Status starts as None.
 */
using System;
using CNBData;

namespace CNBGame
{
    /// <summary>
    /// The game's state; each change is raised through OnGameStatusChange(previous, current).
    /// </summary>
    public class CNBGameController : MonoSingleton<CNBGameController>
    {
        public Action<CNBGameStatus, CNBGameStatus> OnGameStatusChange;

        public CNBGameStatus Status { get; private set; }

        private void ChangeStatus(CNBGameStatus status)
        {
            // Listeners run after Status is updated, so reading Status inside one gives the new
            // phase.
            CNBGameStatus previous = Status;
            Status = status;
            if (OnGameStatusChange != null)
            {
                OnGameStatusChange(previous, status);
            }
        }

        public void LoadGame()
        {
            // This runs the property's get and then its set, so on a new day it stores 1.
            CNBDataMananger.Instance.CurReallyDayEnterGameTimes++;
            ChangeStatus(CNBGameStatus.Idle);
        }

        public void GameOver(bool win, Action callback)
        {
            ChangeStatus(CNBGameStatus.Over);
            if (callback != null)
            {
                callback();
            }
        }

        public void GameContinue()
        {
            ChangeStatus(CNBGameStatus.Playing);
        }
    }
}
