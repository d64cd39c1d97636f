/*
 * Represents one card in the skin carousel. On enable the card is face down, rotated 180 degrees
 * about y and showing the back sprite. FocusOn and FocusOff tween its scale and turn it, and a
 * coroutine swaps the face once the turn passes a set angle. SetSkin chooses the front sprite, and
 * CheckCardStatus copies ownership from PlayerInfo into the flags the carousel reads for its
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SkinCard : MonoBehaviour
{
    public bool isInAppItem;
    public bool isHave;
    public bool isCanBuy;

    public Image myImage;
    public Image bgImage;
    public Text textImage;

    public SKINTYPE myType;

    [SerializeField]
    private Sprite cardBack;

    [Header("CharacterType") ]
    [SerializeField]
    private Sprite skin01;
    [SerializeField]
    private Sprite skin02;
    [SerializeField]
    private Sprite skin03;

    private Sprite reservefront;

    /// <summary>
    /// Unfocused cards sit at scale 1, and the focused card grows to 1.5.
    /// </summary>
    private float focusOffScale = 1;
    private float focusOnScale = 1.5f;

    void OnEnable()
    {
        transform.localRotation = Quaternion.Euler(0, 180, 0);
        if (myImage)
        {
            myImage.sprite = cardBack;
        }
        if (textImage)
        {
            textImage.gameObject.SetActive(false);
        }
    }

    public bool Buy()
    {
        return true;

    }
    public void FocusOn()
    {
        // Stopping coroutines first drops any face swap still pending from an earlier FocusOff,
        // which could otherwise show the back on a card turning to the front.
        StopAllCoroutines();
        transform.DOScale(focusOnScale, 0.6f).SetEase(Ease.OutCubic);
        // SetUpdate(true) runs the turn on unscaled time, so Time.timeScale does not affect it,
        // while the scale tween uses scaled time.
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0), 0.6f).SetUpdate(true).SetEase(Ease.OutBack);
        StartCoroutine(TurnCardCoroutine());
    }

    public void FocusOff()
    {
        StopAllCoroutines();
        transform.DOScale(focusOffScale, 0.6f).SetEase(Ease.OutCubic);
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 180, 0), 0.6f).SetUpdate(true).SetEase(Ease.OutBack);
        StartCoroutine(TurnOffCardCoroutine());
    }

    public void FocusReOn()
    {
        // Snaps the card front-on at scale 1 and replays the grow, so a card that is already
        // focused pops again.
        transform.localScale = Vector3.one;
        transform.localRotation = Quaternion.identity;
        transform.DOScale(focusOnScale, 0.6f).SetEase(Ease.OutCubic);
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0), 0.6f).SetUpdate(true).SetEase(Ease.OutBack);
        StartCoroutine(TurnCardCoroutine());
    }

    IEnumerator TurnCardCoroutine()
    {
        // For a turn about y, the rotation's y term is sin(angle / 2): 1 at 180 degrees, 0.5 at 60
        // and 0 at 0. So the front appears once the card is within 60 degrees of facing forward.
        yield return new WaitUntil(() => transform.localRotation.y <= 0.5f);
        if (myImage)
        {
            myImage.sprite = reservefront;
        }
        if (textImage)
        {
            textImage.gameObject.SetActive(true);
        }
    }
    IEnumerator TurnOffCardCoroutine()
    {
        // Mirrors the check above: the back returns once the card turns more than 60 degrees away
        // from facing forward.
        yield return new WaitUntil(() => transform.localRotation.y > 0.5f);
        if (myImage)
        {
            myImage.sprite = cardBack;
        }
        if (textImage)
        {
            textImage.gameObject.SetActive(false);
        }

    }
    public void CheckCardStatus()
    {
        if (PlayerInfo.Instance.CheckUnLockSkin(myType))
        {
            // isCanBuy is not cleared here. ChangeButton tests isHave first, so an owned card
            // shows Play whatever isCanBuy holds.
            isHave = true;
        }
        else
        {
            isCanBuy = true;
            isHave = false;
        }
    }

    public void SetSkin(SKINTYPE type)
    {
        myType = type;
        switch (type)
        {
            case SKINTYPE.NORMAL:
                {
                    if (skin01)
                    {
                        reservefront = skin01;
                    }
                    break;
                }
            case SKINTYPE.A:
                {
                    if (skin01)
                    {
                        reservefront = skin01;
                    }
                    break;
                }
            case SKINTYPE.B:
                {
                    if (skin01)
                    {
                        reservefront = skin01;
                    }
                    break;
                }
            case SKINTYPE.C:
                {
                    if (skin01)
                    {
                        reservefront = skin01;
                    }
                    break;
                }
            default:
                {
                    reservefront = skin01;
                    break;
                }
        }
        CheckCardStatus();
    }
}
