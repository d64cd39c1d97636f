/*
 * Runs a two-choice popup. Enabling it freezes game time, blocks touches and plays a reveal in
 * which two face-down cards turn over one after the other. Tweens drive the rotation, while a
 * coroutine watches each card's angle and swaps in its face art once the card passes edge-on.
 * Touches are unblocked when the second card finishes, and the two public handlers end the game or
 * request a reward video.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OneMorePopup : MonoBehaviour
{
    public Image    backGround;
    public RectTransform noCard;
    public RectTransform yesCard;
    public RectTransform banner;

    private Image   noImg;
    private Image   yesImg;

    public Image    noImgMask;
    public Image    yesImgMask;

    public GameObject noTextObject;
    public GameObject yesTextObject;

    public Sprite        noSprite;
    public Sprite        yesSprite;
    public Sprite        frontSprite;
    public Sprite        backSprite;

    private void OnEnable()
    {
        UIManager.Instance.TouchBlockOn();
        backGround.color = new Color(0, 0, 0, 0);
        // Every tween here uses SetUpdate(true) so it runs on unscaled time; without that, nothing
        // would move after timeScale is set to zero below.
        backGround.DOColor(new Color(0,0,0,0.85f), 0.15f).SetUpdate(true);
        Time.timeScale = 0;

        // The card images are looked up only on the first enable and reused after that.
        if (noCard != null && noImg == null)
            noImg = noCard.GetComponent<Image>();

        if (yesCard != null && yesImg == null)
            yesImg = yesCard.GetComponent<Image>();

        if (yesImgMask)
            yesImgMask.gameObject.SetActive(false);
        if (noImgMask)
            noImgMask.gameObject.SetActive(false);

        if (backSprite)
        {
            if (noImg)
                noImg.sprite = backSprite;

            if (yesImg)
                yesImg.sprite = backSprite;
        }
            
        if (noTextObject)
            noTextObject.SetActive(false);
        if (yesTextObject)
            yesTextObject.SetActive(false);

        banner.localScale = new Vector3(0, 1, 1);
        banner.DOScale(1, 0.25f).SetDelay(0.35f).SetUpdate(true).SetEase(Ease.OutBack);

        // The cards start at 180 degrees on Y showing the back sprite and turn to zero over 0.5s
        // each. The first starts after 0.45s and the second after 0.55s, so touches are unblocked
        // about 1.05s after opening.
        noCard.localRotation = Quaternion.Euler(0, 180, 0);
        yesCard.localRotation = Quaternion.Euler(0, 180, 0);

        StartCoroutine(CardTurn());

        noCard.DOLocalRotateQuaternion(Quaternion.identity, 0.5f).SetUpdate(true).SetEase(Ease.OutCubic).SetDelay(0.45f);
        yesCard.DOLocalRotateQuaternion(Quaternion.identity, 0.5f).SetUpdate(true).SetEase(Ease.OutCubic).SetDelay(0.55f).OnComplete(() => 
        {
            UIManager.Instance.TouchBlockOff();
        });
    }


    IEnumerator CardTurn()
    {
        // WaitUntil is checked every frame regardless of timeScale, so it follows the unscaled
        // rotation. The reading starts at 180 and drops to 90 or below once the card has turned
        // halfway, which is when the face is shown.
        yield return new WaitUntil(() => noCard.localRotation.eulerAngles.y <= 90);

        if (noSprite != null)
            noImg.sprite = frontSprite;

        if (noImgMask)
        {
            noImgMask.gameObject.SetActive(true);
            noImgMask.sprite = noSprite;
        }

        if (noTextObject)
            noTextObject.SetActive(true);

        yield return new WaitUntil(() => yesCard.localRotation.eulerAngles.y <= 90);

        if (yesSprite != null)
            yesImg.sprite = frontSprite;

        if (yesImgMask)
        {
            yesImgMask.gameObject.SetActive(true);
            yesImgMask.sprite = yesSprite;
        }

        if (yesTextObject)
            yesTextObject.SetActive(true);

    }



    public void OneMoreNo()
    {
        GameManager.Instance.GameOver(true);
    }

    /// <summary>
    /// Without network access the press does nothing, and the popup stays up with time still
    /// frozen.
    /// </summary>
    public void OneMoreYes()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            ADSManager.Instance.ShowRewardVideo(REWAREDTYPE.ONEMORE);
        }
    }
}
