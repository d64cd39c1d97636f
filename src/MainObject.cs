/*
 * Plays the main menu's intro with DOTween each time the object is enabled: every element is first
 * snapped to a hidden start pose and then tweened in on staggered delays. It also picks at random
 * which of two calls to action, the Facebook page or the rating page, the main flag button opens
 * and which one the settings button opens. When the left side element finishes sliding in,
 * AnimationOver starts the looping flag and icon pulses.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainObject : MonoBehaviour
{
    [SerializeField]
    private RectTransform flag;
    [SerializeField]
    private RectTransform ddabongRate;

    [SerializeField]
    private RectTransform title;
    [SerializeField]
    private RectTransform smallBG;
    [SerializeField]
    private RectTransform playbtn;
    [SerializeField]
    private RectTransform setting;
    [SerializeField]
    private RectTransform characterImage;

    [SerializeField]
    private RectTransform ddabongRageImgTrans;
    [SerializeField]
    private Image ddabongRateImg;
    [SerializeField]
    private Sprite ddabongSprite;
    [SerializeField]
    private Sprite rateSprite;
    [SerializeField]
    private Button mainDDabongBtn;
    [SerializeField]
    private Text mainFlagText1;
    [SerializeField]
    private Text mainFlagText2;

    [SerializeField]
    private Image settingDDabongImg;
    [SerializeField]
    private Button settingDDabongBtn;

    [SerializeField]
    private GameObject ddabongObj;
    [SerializeField]
    private GameObject restoreObj;

    void OnEnable () {
        flag.localRotation = Quaternion.Euler(90, 0, 0);
        title.localScale = new Vector3(0.01f, 1, 1);
        title.anchoredPosition3D = new Vector3(0,1400f,0);

        // The title drops to y 830 between 0.3 s and 0.5 s. It then widens from 1% to full width
        // between 0.6 s and 0.8 s.
        title.DOAnchorPosY(830, 0.2f)
            .SetDelay(0.3f)
            .OnComplete(()=> {
                title.DOScale(1, 0.2f)
                    .SetDelay(0.1f);
            });
        
        

        // Starts edge-on, tipped 90 degrees about x, and swings upright over 1.7 s with an elastic
        // overshoot.
        characterImage.localRotation = Quaternion.Euler(90, 0, 0);
        characterImage.DOLocalRotateQuaternion(Quaternion.identity, 1.7f)
            .SetEase(Ease.OutElastic)
            .SetDelay(0.1f);
        playbtn.localScale = Vector3.zero;
        playbtn.DOScale(1, 0.4f)
            .SetEase(Ease.OutBack)
            .SetDelay(0.5f);


        // Both side elements start 1000 units off screen at the same height and reach x -440 and x
        // 440 together at about 0.9 s. Only the left one's completion starts AnimationOver.
        ddabongRate.anchoredPosition3D = new Vector3(-1000, -834f, 0);
        setting.anchoredPosition3D = new Vector3(1000, -834f, 0);

        ddabongRate.DOAnchorPosX(-440, 0.3f)
            .SetDelay(0.6f)
            .OnComplete(() => {
                AnimationOver();
            });

        setting.DOAnchorPosX(440, 0.3f)
            .SetDelay(0.6f);

        // Integer Random.Range excludes its upper bound, so ran is 0 or 1 with equal odds.
        int ran = Random.Range(0, 2);
        if(ran == 0)
        {
            ddabongRateImg.sprite = ddabongSprite;
            settingDDabongImg.sprite = rateSprite;

            // Clearing first stops listeners from piling up over repeated enables. Without it, a
            // single click could open both pages once the layout had flipped.
            mainDDabongBtn.onClick.RemoveAllListeners();
            mainDDabongBtn.onClick.AddListener(UIMainManager.Instance.OpenFaceBook);
            settingDDabongBtn.onClick.RemoveAllListeners();
            settingDDabongBtn.onClick.AddListener(UIMainManager.Instance.OpenRate);
            mainFlagText1.text = "LIKE OUR PAGE";
            mainFlagText2.text = ":P"; 
            
        }
        else
        {
            ddabongRateImg.sprite = rateSprite;
            settingDDabongImg.sprite = ddabongSprite;

            settingDDabongBtn.onClick.RemoveAllListeners();
            settingDDabongBtn.onClick.AddListener(UIMainManager.Instance.OpenFaceBook);
            mainDDabongBtn.onClick.RemoveAllListeners();
            mainDDabongBtn.onClick.AddListener(UIMainManager.Instance.OpenRate);
            mainFlagText1.text = "RATE US PLZ";
            mainFlagText2.text = ":^)";
        }

        restoreObj.SetActive(true);
        ddabongObj.SetActive(false);

    }

    void AnimationOver()
    {
        // The flag flips up from its 90 degree start, then pulses between 1 and 1.04 forever.
        // Pulses left from an earlier opening are stopped and both scales start again from 1.
        flag.DOKill();
        flag.localScale = Vector3.one;
        ddabongRageImgTrans.DOKill();
        ddabongRageImgTrans.localScale = Vector3.one;
        flag.DOLocalRotateQuaternion(Quaternion.identity, 0.6f)
            .OnComplete(() => {
                flag.DOScale(1.04f, 0.3f)
                    .SetEase(Ease.InQuad)
                    .SetLoops(-1, LoopType.Yoyo);
            });

        // Unlike the flag, the icon pulse starts at once, going to 1.1 and back every 0.5 s with
        // linear easing.
        ddabongRageImgTrans.DOScale(1.1f, 0.25f)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.Linear);
    }
}
