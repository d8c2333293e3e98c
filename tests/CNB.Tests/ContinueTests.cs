/*
 * Drives the continue screen that opens while the game is paused. One test checks that a
 * second-chance click resumes play exactly once. The other checks that the countdown running out,
 * or a later tap, ends the game exactly once, while a tap right after opening changes nothing.
 * OpenPaused rebuilds a clean game and hooks the controller's status event into a shared list, so
 * each assertion can check both which status was raised and that it was raised only once.
 */
using System.Collections.Generic;
using CNBData;
using CNBGame;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CNB.Tests
{
    public class ContinueTests
    {
        /// <summary>
        /// Holds every status passed to the status-change event, in order. xUnit builds a new class
        /// instance per test, so the list starts empty for each test; the second test clears it
        /// itself before reopening the view.
        /// </summary>
        private readonly List<CNBGameStatus> statuses = new List<CNBGameStatus>();

        /// <summary>
        /// Reset has to come first so that the Init calls and the event hook below reach the
        /// freshly rebuilt singletons rather than objects from an earlier test.
        /// </summary>
        private GameObject OpenPaused(int mapId)
        {
            Game.Reset();
            CNBGameDataSetting.Init();
            CNBSkinManager.Instance.Init();
            CNBDataMananger.Instance.CurrentMapSkinID = mapId;
            MonoSingleton<CNBGameController>.Instance.OnGameStatusChange += (pre, cur) => statuses.Add(cur);
            // timeScale is 0, as in a paused game, yet the assertions still expect the countdown
            // to move as the loop runs.
            Time.timeScale = 0;
            GameObject view = WindowManager.ShowView(CNBViewTypeConst.CNBContinueView);
            // Advances one second into the countdown; by this point the first test expects the
            // progress fill to be between 0.75 and 0.85.
            PlayerLoop.Run(1);
            return view;
        }

        [Fact]
        public void SecondChanceClosesTheScreenAndContinuesTheGameOnce()
        {
            GameObject view = OpenPaused(101);
            Assert.InRange(Game.Find(view, "Process").GetComponent<Image>().fillAmount, 0.75f, 0.85f);
            PlayerLoop.Run(1.2f);
            // Two second-chance clicks and a tap on the view itself, 2.2 s into the countdown,
            // must still add up to a single Playing status.
            Game.Click(view, "SecondChance");
            Game.Click(view, "SecondChance");
            view.GetComponent<Button>().onClick.Invoke();
            PlayerLoop.Run(0.5f);
            // A Unity object that is destroyed or null converts to false, so this passes once the
            // view has closed.
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBContinueView));
            // Five more seconds let any leftover countdown run out; the list must still hold only
            // the one Playing.
            PlayerLoop.Run(5);
            Assert.Equal(new[] { CNBGameStatus.Playing }, statuses);
        }

        [Fact]
        public void TimeoutOrALateTapEndsTheGameOnceAndAnEarlyTapDoesNothing()
        {
            GameObject view = OpenPaused(102);
            // Map 102 shows the tip at full red and map 101 shows it at 0.2; the tap that follows
            // immediately must change nothing on map 102.
            Assert.Equal(1, Game.Find(view, "Tip").GetComponent<Text>().color.r);
            view.GetComponent<Button>().onClick.Invoke();
            PlayerLoop.Run(4.2f);
            Assert.Empty(statuses);
            // At 5.2 s (1 + 4.2) the fill has reached zero, but no status has been raised yet; the
            // close and the Over status follow within the next 1.5 s.
            Assert.Equal(0, Game.Find(view, "Process").GetComponent<Image>().fillAmount, 2);
            PlayerLoop.Run(0.5f);
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBContinueView));
            // No tween may still be playing once the view has closed.
            Assert.Equal(0, DOTween.TotalPlayingTweens());
            PlayerLoop.Run(1);
            Assert.Equal(new[] { CNBGameStatus.Over }, statuses);

            statuses.Clear();
            view = OpenPaused(101);
            Assert.Equal(0.2f, Game.Find(view, "Tip").GetComponent<Text>().color.r);
            PlayerLoop.Run(1.6f);
            // On map 101 the double tap lands 2.6 s into the countdown and must produce exactly
            // one Over.
            view.GetComponent<Button>().onClick.Invoke();
            view.GetComponent<Button>().onClick.Invoke();
            PlayerLoop.Run(0.5f);
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBContinueView));
            Assert.Equal(new[] { CNBGameStatus.Over }, statuses);
        }
    }
}
