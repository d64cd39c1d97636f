/*
 * Runs the stage-clear card choice. On enable it pauses the game, draws three distinct card types,
 * slides the cards in and flips them. SelectedCard then fades the other cards, applies the chosen
 * card's abilities and resumes time. Every tween uses unscaled time because Time.timeScale stays 0
 * from the opening coroutine until SelectedCardCoroutine sets it back to 1. cardTypeList and
 * selectedCard carry state between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageClearPopup : MonoBehaviour
{
    public Card card01;
    public Card card02;
    public Card card03;

    public RectTransform cardTrans01;
    public RectTransform cardTrans02;
    public RectTransform cardTrans03;

    public Image backImage;
    public RectTransform bannerTrans;

    /// <summary>
    /// Created in Awake, which runs before the first OnEnable, and cleared on each enable.
    /// </summary>
    private List<CARDTYPE> cardTypeList;
    private Card selectedCard;

    private void Awake()
    {
        cardTypeList = new List<CARDTYPE>();
    }

    private void OnEnable()
    {
        cardTypeList.Clear();
        // Cards start off-screen to the left, 380 apart, matching the 380 spacing of their targets
        // at 380, 0 and -380.
        cardTrans01.anchoredPosition3D = new Vector3(-1200f, 0f, 0f);
        cardTrans02.anchoredPosition3D = new Vector3(-1580f, 0f, 0f);
        cardTrans03.anchoredPosition3D = new Vector3(-1960f, 0f, 0f);
        bannerTrans.anchoredPosition3D = new Vector3(0f, 1400f, 0f);
        // The coroutine runs up to its first yield here, so time is already paused before the draw
        // below.
        StartCoroutine(OnEnableNextFrame());
        backImage.color = new Color(0f, 0f, 0f, 0f);
        int count = 0;
        // Three distinct types are drawn by retrying on repeats. At SCORE 6 or less they come from
        // indices 0–4. Above 6, a 15% roll limits them to 0–3, so index 4 cannot appear. Each
        // range holds at least four values, so three distinct ones can always be found.
        if (GameManager.Instance.SCORE <= 6)
        {
            while (true)
            {
                CARDTYPE type = (CARDTYPE)Random.Range(0, 5);
                if (!cardTypeList.Contains(type))
                {
                    cardTypeList.Add(type);
                    count++;
                    if (count >= 3)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            float rand = Random.Range(0f, 100f);
            if (rand <= 15f)
            {
                while (true)
                {
                    CARDTYPE type = (CARDTYPE)Random.Range(0, 4);
                    if (!cardTypeList.Contains(type))
                    {
                        cardTypeList.Add(type);
                        count++;
                        if (count >= 3)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                while (true)
                {
                    CARDTYPE type = (CARDTYPE)Random.Range(0, 5);
                    if (!cardTypeList.Contains(type))
                    {
                        cardTypeList.Add(type);
                        count++;
                        if (count >= 3)
                        {
                            break;
                        }
                    }
                }
            }
        }


        card01.SetCard(cardTypeList[0]);
        card02.SetCard(cardTypeList[1]);
        card03.SetCard(cardTypeList[2]);
    }

    private IEnumerator OnEnableNextFrame()
    {
        Time.timeScale = 0f;
        yield return null;
        // Timeline: the backdrop dims over 0.2 s while the banner drops over 0.3 s. The cards
        // start at 0.5, 0.65 and 0.8 s and each slides for 0.3 s, so they flip at 0.8, 0.95 and
        // 1.1 s.
        float blackOnDelay = 0.2f;
        float bannerDelay = 0.3f;
        backImage.DOColor(new Color(0f, 0f, 0f, 0.56f), blackOnDelay).SetUpdate(true);

        bannerTrans.DOAnchorPosY(660f, bannerDelay).SetUpdate(true).SetEase(Ease.OutBack);
                
        cardTrans01.DOAnchorPosX(380f, 0.3f).SetEase(Ease.OutCubic).SetUpdate(true).SetDelay(blackOnDelay + bannerDelay).OnComplete(() => { TurnCard(card01); });

        cardTrans02.DOAnchorPosX(0f, 0.3f).SetEase(Ease.OutCubic).SetUpdate(true).SetDelay(0.15f + blackOnDelay + bannerDelay).OnComplete(() => { TurnCard(card02); });

        cardTrans03.DOAnchorPosX(-380f, 0.3f).SetEase(Ease.OutCubic).SetUpdate(true).SetDelay(0.3f + blackOnDelay + bannerDelay).OnComplete(() => { TurnCard(card03); });
    }

    private void TurnCard(Card card)
    {
        if (card != null)
        {
            card.TurnCard();
        }
    }

    public void SelectedCard(Card card)
    {
        // All buttons are disabled first, so only one selection is taken per opening.
        card01.cardButton.enabled = false;
        card02.cardButton.enabled = false;
        card03.cardButton.enabled = false;

        // Each unchosen card shrinks to 0.8 starting at 0.4 s and fades its images, text and
        // emblem starting at 0.6 s; the chosen card is left as it is.
        if (card != card01)
        {
            card01.transform.DOScale(0.8f, 0.3f).SetUpdate(true).SetDelay(0.4f);
            card01.myImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card01.myMaskImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card01.insideImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card01.cardText.DOColor(myColor.GetColor(214, 171, 87, 0), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card01.emblumImg.DOColor(myColor.GetColor(214, 171, 87, 0), 0.2f).SetUpdate(true).SetDelay(0.6f);
        }

        if (card != card02)
        {
            card02.transform.DOScale(0.8f, 0.3f).SetUpdate(true).SetDelay(0.4f);
            card02.myImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card02.myMaskImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card02.insideImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card02.cardText.DOColor(myColor.GetColor(214, 171, 87, 0), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card02.emblumImg.DOColor(myColor.GetColor(214, 171, 87, 0), 0.2f).SetUpdate(true).SetDelay(0.6f);
        }

        if (card != card03)
        {
            card03.transform.DOScale(0.8f, 0.3f).SetUpdate(true).SetDelay(0.4f);
            card03.myImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card03.myMaskImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card03.insideImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card03.cardText.DOColor(myColor.GetColor(214, 171, 87, 0), 0.2f).SetUpdate(true).SetDelay(0.6f);
            card03.emblumImg.DOColor(myColor.GetColor(214, 171, 87, 0), 0.2f).SetUpdate(true).SetDelay(0.6f);
        }

        // The banner leaves at 0.8 s and the backdrop clears at 1.0 s, after the other cards have
        // faded.
        bannerTrans.DOAnchorPosY(1400f, 0.3f).SetUpdate(true).SetDelay(0.8f);

        backImage.DOColor(new Color(0f, 0f, 0f, 0f), 0.2f).SetUpdate(true).SetDelay(1f);

        selectedCard = card;

        StartCoroutine(SelectedCardCoroutine());

        // Touch is blocked once the choice is made.
        UIManager.Instance.TouchBlockOn();
    }

    private IEnumerator SelectedCardCoroutine()
    {
        // Realtime waits are needed because scaled time is still stopped. CardAbility runs at 0.8
        // s; at 1.0 s time resumes, then CardAbility2 runs and the popup closes.
        yield return new WaitForSecondsRealtime(0.8f);
        selectedCard.CardAbility();
        yield return new WaitForSecondsRealtime(0.2f);
        Time.timeScale = 1f;

        UIManager.Instance.ForMoveUIOff();

        selectedCard.CardAbility2();

        gameObject.SetActive(false);
    }
}
