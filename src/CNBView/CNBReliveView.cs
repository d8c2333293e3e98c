/*
 * Second-chance screen. A 5-second bar drains while the player can tap the second-chance button to
 * continue, tap the background to give up, or wait for the timeout, which also ends the game. Two
 * flags coordinate these paths: CountDown drives the timer and gates the button, and HasOpenView
 * blocks the background tap until the tip fades in after 2 s. All tweens and timing use unscaled
 * time, so they keep running when Time.timeScale is zero.
 */
using System.Collections;
using CNBGame;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    public class CNBReliveView : MonoBehaviour
    {
        [SerializeField]
        private Button secondChance;
        [SerializeField] 
        private Image process;
        [SerializeField]
        private Text tip;
        [SerializeField]
        private Text continueText;
        [SerializeField]
        private Transform container;
        [SerializeField]
        private Transform reliveBG;

        /// <summary>
        /// Endless wiggle loop on the continue text, killed in OnDestroy.
        /// </summary>
        private Sequence textAni;

        /// <summary>
        /// Starts true so a background tap is ignored until TipUp clears it.
        /// </summary>
        private bool HasOpenView = true;
        private bool CountDown = true;
        private float time;

        private Vector3 continueRotate = new Vector3(0, 0, 1);

        private void Start()
        {
            // Pop-in: scales up to 1.2 in 0.15 s, then back to 1 in 0.05 s.
            DOTween.Sequence().Append(container.DOScale(Vector3.one * 1.2f, 0.15f)).Append(container.DOScale(Vector3.one, 0.05f)).SetUpdate(true);

            GetComponent<Button>().onClick.AddListener(() =>
            {
                if (!HasOpenView)
                {
                    HasOpenView = true;
                    // Clearing CountDown stops the timer and makes the second-chance button return
                    // early.
                    CountDown = false;
                    DOTween.Sequence().Append(reliveBG.DOScale(Vector3.zero, 0.3f)).Insert(0, tip.transform.DOScale(Vector3.zero, 0.3f)).AppendCallback(() =>
                    {
                        MonoSingleton<CNBGameController>.Instance.GameOver(false, null);
                        WindowManager.CloseView(CNBViewTypeConst.CNBContinueView);
                    }).SetUpdate(true);                    
                }
            });

            secondChance.onClick.AddListener(() =>
            {
                // Stops Update's countdown and blocks the background tap and a second tap, so
                // nothing else runs during the close animation.
                if (!CountDown)
                {
                    return;
                }
                CountDown = false;
                HasOpenView = true;
                DOTween.Sequence().Append(reliveBG.DOScale(Vector3.zero, 0.3f)).Insert(0, tip.transform.DOScale(Vector3.zero, 0.3f)).AppendCallback(() =>
                {
                    WindowManager.CloseView(CNBViewTypeConst.CNBContinueView);
                    MonoSingleton<CNBGameController>.Instance.GameContinue();
                }).SetUpdate(true);                
            });

            // The tip text turns white when the current map skin's background is black.
            if (Singleton<CNBSkinManager>.Instance.BGIsBlack(Singleton<CNBData.CNBDataMananger>.Instance.CurrentMapSkinID))
            {
                tip.color = Color.white;
            }
            // Hides the tip instantly; TipUp fades it in later.
            tip.DOFade(0, 0);
            StartCoroutine(TipUp());

            // One loop is a 0.75 s pause, then tilts of -4, +4, -4 and +4 degrees about the z axis
            // and back to zero. Each loop lasts 1.15 s and repeats forever.
            textAni = DOTween.Sequence().AppendInterval(0.75f).Append(continueText.transform.DORotate(continueRotate * 1 * -4, 0.05f))
                .Append(continueText.transform.DORotate(continueRotate * 1 * 4, 0.1f)).Append(continueText.transform.DORotate(continueRotate * 1 * -4, 0.1f))
                .Append(continueText.transform.DORotate(continueRotate * 1 * 4, 0.1f)).Append(continueText.transform.DORotate(Vector3.zero, 0.05f)).SetEase(Ease.Linear).SetUpdate(true).SetLoops(-1);
        }

        private void Update()
        {
            if (CountDown && time <= 5)
            {
                time += Time.unscaledDeltaTime;
                // The bar goes from 1 down to 0 over 5 s; at 2.5 s, for example, it is 0.5.
                process.fillAmount = 1 - time / 5;
            }
            else if(CountDown && time > 5)
            {
                // The timeout takes the same close-and-game-over path as a background tap.
                CountDown = false;
                HasOpenView = true;
                DOTween.Sequence().Append(reliveBG.DOScale(Vector3.zero, 0.3f)).Insert(0, tip.transform.DOScale(Vector3.zero, 0.3f)).AppendCallback(() =>
                {
                    MonoSingleton<CNBGameController>.Instance.GameOver(false, null);
                    WindowManager.CloseView(CNBViewTypeConst.CNBContinueView);
                }).SetUpdate(true);
            }
        }

        IEnumerator TipUp()
        {
            yield return new WaitForSecondsRealtime(2);
            tip.DOFade(1, 0.5f).SetUpdate(true);
            HasOpenView = false;
        }

        private void OnDestroy()
        {
            // Kill(false) stops the loop without completing it.
            textAni.Kill(false);
        }
    }
}
