/*
 * Builds the end-of-run score screen. When ScoreScene is enabled, it saves the score, fills the
 * score texts, shows a pulsing coin ad button when allowed, and schedules staggered unscaled
 * tweens for the backdrop, spike, banner pieces and buttons. A coroutine then plays the screen
 * sound and, half a second later, asks the DeathCard to flip. DeathCard hides its contents on
 * enable and reveals them partway through the flip that Show starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DeathCard : MonoBehaviour
{
    public GameObject       bestText;
    public GameObject       scoreText;

    public Image            myImage;
    public GameObject       insideImage;
    public GameObject       textObj;
    public Sprite           frontSprite;
    public Sprite           backSprite;

    /// <summary>
    /// Resets the card to 270 degrees on Y, with the back sprite and every inner object hidden, so
    /// Show always starts from the same face-down pose.
    /// </summary>
    private void OnEnable()
    {
        transform.localRotation = Quaternion.Euler(0, 270, 0);

        if (backSprite && myImage)
            myImage.sprite = backSprite;

        if (bestText)
            bestText.SetActive(false);
        if (scoreText)
            scoreText.SetActive(false);
        if (insideImage)
            insideImage.SetActive(false);
        if (textObj)
            textObj.SetActive(false);
    }

    public void Show()
    {
        StartCoroutine(DeathTurnCoroutine());
    }

    /// <summary>
    /// The 1.4s rotation runs on unscaled time. The coroutine waits until the Y reading is 90 or
    /// less, then plays the sound and turns on the front sprite and the inner objects.
    /// </summary>
    IEnumerator DeathTurnCoroutine()
    {
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0), 1.4f).SetUpdate(true).SetEase(Ease.OutCubic);


        yield return new WaitUntil(() => transform.localRotation.eulerAngles.y <= 90 );
        
        AudioManager.Instance.PlaySFX("ui_card_unroll");
        if (frontSprite && myImage)
            myImage.sprite = frontSprite;

        if (scoreText)
            scoreText.SetActive(true);
        if (bestText)
            bestText.SetActive(true);
        if (insideImage)
            insideImage.SetActive(true);

        if (textObj)
            textObj.SetActive(true);

    }

}
public class ScoreScene : MonoBehaviour
{
    public Image backgroundImage;
    public Text scoreText;
    public Text bestScoreText;
    public DeathCard deathCard;

    public RectTransform   btnHomeTrans;
    
    [SerializeField] private RectTransform bannerObj;
    [SerializeField] private RectTransform bannerLeft;
    [SerializeField] private RectTransform bannerCenter;
    [SerializeField] private RectTransform bannerRight;
    [SerializeField] private RectTransform spike;

    public RectTransform[] etcBtnTrans;

    public Transform coinADSButton;


    /// <summary>
    /// The score texts below are filled after SaveScore and the achievement check have run.
    /// </summary>
    public void OnEnable()
    {
        TouchManager.Instance.ScrollTouchReset();
        AudioManager.Instance.PauseBGM();

        PlayerInfo.Instance.SaveScore();
        SocialPlatformManager.Instance.CheckScoreAchievement();

        // The ad button pops in after 0.5s over 0.4s, then pulses between 1 and 1.08 forever. The
        // DOKill first keeps repeated enables from stacking loops.
        if (PlayerInfo.Instance.CheckIsTimeCoinADS())
        {
            coinADSButton.gameObject.SetActive(true);
            coinADSButton.DOKill();
            coinADSButton.localScale = Vector3.zero;
            coinADSButton.DOScale(1, 0.4f).SetDelay(0.5f).SetUpdate(true).OnComplete(() =>
            {
                coinADSButton.DOScale(1.08f, 0.4f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetDelay(0.1f).SetEase(Ease.Linear);
            });
        }
        else
        {
            coinADSButton.gameObject.SetActive(false);
        }


        if (backgroundImage)
        {
            backgroundImage.color = new Color(0, 0, 0, 0);
            backgroundImage.DOColor(new Color(0, 0, 0, 0.8f), 0.3f).SetUpdate(true);
        }

        scoreText.text = GameManager.Instance.SCORE.ToString();
        bestScoreText.text = PlayerInfo.Instance.HighScore.ToString();


        // t is the running start time. The spike and banner slide in at 0.6s, the banner sides
        // swing down at 1.0s, home appears at 1.8s, and the etc buttons follow from 1.95s in 0.15s
        // steps, so three buttons start at 1.95, 2.1 and 2.25.
        float t = 0.6f;
        spike.anchoredPosition3D = new Vector3(0, -600, 0);
        spike.DOAnchorPosY(0, 0.4f).SetUpdate(true).SetDelay(t);
        if (bannerObj)
            bannerObj.anchoredPosition3D = new Vector3(0, 600, 0);

        bannerCenter.DOKill();
        bannerCenter.localScale = new Vector3(1, 1, 1);

        bannerLeft.DOKill();
        bannerLeft.localRotation = Quaternion.Euler(90, 0, 0);
        bannerRight.DOKill();
        bannerRight.localRotation = Quaternion.Euler(90, 0, 0);

        bannerObj.DOAnchorPosY(0, 0.2f).SetUpdate(true).SetDelay(t);
        t += 0.4f;
        
        // Each side swings from 90 degrees on X to flat over a random 0.8 to 1.6 seconds, then
        // sways forever on Z. The right side moves to -4 degrees over 3s and the left to 1.1
        // degrees over 1.5s.
        bannerRight.DOLocalRotateQuaternion(Quaternion.identity, Random.Range(0.8f, 1.6f)).SetUpdate(true).SetDelay(t).OnComplete(() =>
        {
            bannerRight.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, -4), 3f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        });
        bannerLeft.DOLocalRotateQuaternion(Quaternion.identity, Random.Range(0.8f, 1.6f)).SetUpdate(true).SetDelay(t).OnComplete(() =>
        {
            bannerLeft.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 1.1f), 1.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        });


        t += 0.8f;
        btnHomeTrans.localScale = Vector3.zero;
        btnHomeTrans.DOScale(1, 0.25f).SetUpdate(true).SetDelay(t).SetEase(Ease.OutQuart);
        t += 0.15f;

        for (int i = 0; i < etcBtnTrans.Length; i++)
        {
            RectTransform t_UI = etcBtnTrans[i];
            t_UI.DOKill();
            t_UI.localScale = Vector3.zero;
            t_UI.DOScale(1, 0.3f).SetUpdate(true).SetDelay(t).SetEase(Ease.OutQuart);
            t += 0.15f;
        }


        StartCoroutine(ScoreSceneCoroutine());
    }

    /// <summary>
    /// The first yield delays the sound by one frame. The realtime wait keeps the card flip on the
    /// same unscaled clock as the tweens.
    /// </summary>
    IEnumerator ScoreSceneCoroutine()
    {
        yield return null;
        AudioManager.Instance.PlaySFX("ui_scorescene");

        yield return new WaitForSecondsRealtime(.5f);
        if (deathCard)
            deathCard.Show();
    }
}
