/*
 * Runs the skin carousel. Awake builds four cards inside a GridLayoutGroup, with spacer objects at
 * both ends. On enable the grid pops in and its cells widen, then the row slides so the saved skin
 * sits at centerPos. After that, two endless coroutines work together: one focuses whichever card
 * is nearest the center, and the other eases the row back toward that card whenever no touch is
 * held. ChangeButton keeps the visible button in step with the focused card, and UIMainManager's
 * touch block covers the animated phases.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinCardCenterChecker : MonoBehaviour
{
    [SerializeField]
    private TouchCheck touchCheck;
    [SerializeField]
    private Transform centerPos;

    public GameObject skinCardSrc;
    public List<SkinCard> cardList;

    RectTransform rectTransform;
    /// <summary>
    /// Hides the inherited transform property with a field that Awake fills, so later reads use the
    /// cached reference.
    /// </summary>
    [HideInInspector]
    public new Transform transform;

    public Transform[] beginBlank;
    public Transform[] endBlank;

    [Header("Buttons")]
    public GameObject btnPlay;
    public GameObject btnBuy;
    public GameObject btnRock;
    public GameObject btnInApp;

    [Header("info popup")]
    [Header("============")]

    private SkinCard currCard;

    GridLayoutGroup glg;

    public GameObject characterCardObject;

    [Header("AnimCurve")]
    public AnimationCurve easeOutCubic;

    private void Awake()
    {
        transform = GetComponent<Transform>();
        rectTransform = transform as RectTransform;
        if (skinCardSrc != null)
        {
            // Makes four cards by casting 0 to 3 to SKINTYPE. SetSkin gives each card its front
            // sprite and ownership flags before it joins cardList.
            for (int i = 0; i < 4; i++)
            {

                GameObject cardObj = Instantiate(skinCardSrc, transform);
                if (cardObj != null)
                {
                    SkinCard skinCard = cardObj.GetComponent<SkinCard>();
                    cardObj.transform.localScale = Vector3.one;
                    if (skinCard)
                    {
                        skinCard.SetSkin((SKINTYPE)i);
                        cardList.Add(skinCard);
                    }
                }
            }

            // Spacers move to the ends after the cards are added. Each SetAsFirstSibling places
            // its object in front of the previous one, so beginBlank ends up in reverse order,
            // while endBlank keeps its order.
            for (int i = 0; i < beginBlank.Length; i++)
            {
                beginBlank[i].SetAsFirstSibling();
            }
            for (int i = 0; i < endBlank.Length; i++)
            {
                endBlank[i].SetAsLastSibling();
            }
        }
        if (glg == null)
        {
            glg = GetComponent<GridLayoutGroup>();
        }
        // Zero-width cells and a zero scale hide the row until OnEnableCoroutine grows it.
        glg.cellSize = new Vector2(0, 1500);
        glg.spacing = new Vector2(0, 0);
        glg.transform.localScale = Vector3.zero;

    }

    private void OnEnable()
    {
        // Until a card is focused, only the lock button shows.
        if (btnPlay)
        {
            btnPlay.SetActive(false);
        }
        if (btnInApp)
        {
            btnInApp.SetActive(false);
        }
        if (btnBuy)
        {
            btnBuy.SetActive(false);
        }
        if (btnRock)
        {
            btnRock.SetActive(true);
        }

        StartCoroutine(OnEnableCoroutine());
    }

    /// <summary>
    /// Runs two stages, both shaped by the easeOutCubic curve. First the grid scales from 0 to 1
    /// over 0.4 s. After a 0.15 s pause, the cells widen from 0 to 300 and the spacing grows to 90
    /// over 0.8 s, so with a curve that ends at 1 the card centers end up 390 units apart.
    /// </summary>
    IEnumerator OnEnableCoroutine()
    {
        float totalTime = 0;
        float duration = 0.4f;
        float startValue = 0;
        float endValue = 1;

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);
            float newRatio = easeOutCubic.Evaluate(ratio);

            float uiScale = Mathf.Lerp(startValue, endValue, newRatio);
            glg.transform.localScale = new Vector3(uiScale, uiScale, uiScale);

            if (ratio >= 1)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.15f);

        totalTime = 0;
        duration = 0.8f;
        startValue = 0;
        endValue = 300;

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);
            float newRatio = easeOutCubic.Evaluate(ratio);
            float uiScale = Mathf.Lerp(startValue, endValue, newRatio);

            glg.cellSize = new Vector2(uiScale, 1500);
            glg.spacing = new Vector2(Mathf.Lerp(0f, 90f, newRatio), 0);
            if (ratio >= 1)
            {
                break;
            }
            yield return null;

        }
        StartCoroutine(SelectedCardToMove());
    }
    /// <summary>
    /// Stopping all coroutines halts CheckNearCard and AutoPositionRevision, which would otherwise
    /// keep pulling the row toward a card while it slides back.
    /// </summary>
    public void OnCharacterCard()
    {
        UIMainManager.Instance.TouchBlockOn();
        StopAllCoroutines();
        if (currCard != null)
        {
            currCard.FocusOff();
        }

        StartCoroutine(DisableCoroutine());
    }
    /// <summary>
    /// Plays the intro in reverse. The row slides to local x 0 in 0.4 s, then the cells shrink from
    /// 300 and the spacing from 90 in 0.2 s, and after a further 0.2 s the grid scales down. Touch
    /// stays blocked until the character cards are shown; turning off the parent then also ends
    /// this coroutine.
    /// </summary>
    IEnumerator DisableCoroutine()
    {
        float totalTime = 0;
        float duration = 0.4f;
        float startValue = transform.localPosition.x;
        float endValue = 0;

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);
            float newRatio = easeOutCubic.Evaluate(ratio);

            float posX = Mathf.Lerp(startValue, endValue, newRatio);
            transform.localPosition = new Vector3(posX, 0, 0);

            if (ratio >= 1)
            {
                break;
            }
            yield return null;
        }

        totalTime = 0;
        duration = 0.2f;
        startValue = 300;
        endValue = 0;

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);
            float newRatio = easeOutCubic.Evaluate(ratio);
            float uiScale = Mathf.Lerp(startValue, endValue, newRatio);

            glg.cellSize = new Vector2(uiScale, 1500);
            glg.spacing = new Vector2(Mathf.Lerp(90f, 0f, newRatio), 0);
            if (ratio >= 1)
            {
                break;
            }
            yield return null;

        }
        yield return new WaitForSeconds(0.2f);
        totalTime = 0;
        duration = 0.2f;
        startValue = 1;
        endValue = 0;

        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);
            float newRatio = easeOutCubic.Evaluate(ratio);

            float uiScale = Mathf.Lerp(startValue, endValue, newRatio);
            glg.transform.localScale = new Vector3(uiScale, uiScale, uiScale);

            if (ratio >= 1)
            {
                break;
            }
            yield return null;
        }
        UIMainManager.Instance.TouchBlockOff();
        if (characterCardObject)
        {
            characterCardObject.SetActive(true);
        }
        transform.parent.gameObject.SetActive(false);
    }
    public void Select()
    {
        // Does nothing without a focused card. Otherwise it saves that card's skin and blocks
        // touch while the game scene loads.
        if (currCard != null)
        {
            PlayerInfo.Instance.SelectSkin(currCard.myType);
            UIMainManager.Instance.TouchBlockOn();
            UIMainManager.Instance.LoadGameScene();
        }
    }
    public void Buy()
    {
        // After a purchase, every card re-reads its ownership from PlayerInfo, the bought card
        // replays its reveal and the buttons switch to match.
        if (currCard.Buy())
        {
            PlayerInfo.Instance.BuySkin(currCard.myType);
            currCard.FocusReOn();
            foreach (SkinCard card in cardList)
            {
                card.CheckCardStatus();
            }
            ChangeButton();
        }
    }

    public void InAppBuy()
    {

    }

    IEnumerator SelectedCardToMove()
    {
        // Touch stays blocked from here until the row first reaches the center.
        UIMainManager.Instance.TouchBlockOn();
        foreach (SkinCard card in cardList)
        {
            if (card.myType == PlayerInfo.Instance.SelectedSkin)
            {
                currCard = card;
                break;
            }
        }
        currCard.FocusOn();
        ChangeButton();

        Vector3 myPos = centerPos.position;
        yield return null;

        while (true)
        {
            if (currCard != null)
            {
                Vector3 check = myPos - currCard.transform.position;
                // Each frame the row moves by the remaining gap times unscaledDeltaTime * 8. At 60
                // fps that covers about 13% of what is left, so the steps shrink as the card nears
                // the center, and the motion ignores timeScale.
                transform.position = Vector3.Lerp(transform.position, transform.position + check, Time.unscaledDeltaTime * 8);
                // Arrived once the x gap, on either side, is within 0.02.
                if (Mathf.Abs(check.x) <= 0.02f)
                {

                    UIMainManager.Instance.TouchBlockOff();
                    // Once the card is centered, two endless coroutines take over: one picks the
                    // focused card and the other keeps it centered.
                    StartCoroutine(CheckNearCard());
                    StartCoroutine(AutoPositionRevision());
                    yield break;
                }
            }
            yield return null;
        }
    }

    IEnumerator CheckNearCard()
    {
        yield return null;

        Vector3 centerVec = centerPos.position;
        bool first = true;

        while (true)
        {
            float minDistance = 1e9f;
            SkinCard newCurrCard = null;

            foreach (SkinCard card in cardList)
            {
                Vector3 distVec = centerVec - card.transform.position;

                // Squared distance ranks the cards the same way true distance would, without a
                // square root. The strict comparison lets the earlier card in cardList win a tie.
                float newDistance = distVec.sqrMagnitude;

                if (minDistance > newDistance)
                {
                    minDistance = newDistance;
                    newCurrCard = card;
                }
            }

            // A change hands focus over: the old card flips face down, the new one flips face up,
            // and the buttons follow the new card.
            if (newCurrCard != currCard && newCurrCard != null)
            {
                if (currCard != null)
                {
                    currCard.FocusOff();
                }
                currCard = newCurrCard;
                currCard.FocusOn();
                ChangeButton();
                if (first)
                {
                    first = false;
                }
            }

            // Three yields mean the nearest card is rechecked only every third frame.
            yield return null;
            yield return null;
            yield return null;

        }
    }

    /// <summary>
    /// Leaves one button showing: Play if the card is owned; otherwise Buy if isCanBuy, else the
    /// in-app button if isInAppItem, else the lock. With no focused card, the buttons stay as they
    /// are.
    /// </summary>
    void ChangeButton()
    {
        if (currCard != null)
        {
            if (currCard.isHave)
            {
                if (btnPlay)
                {
                    btnPlay.SetActive(true);
                }
                if (btnInApp)
                {
                    btnInApp.SetActive(false);
                }
                if (btnBuy)
                {
                    btnBuy.SetActive(false);
                }
                if (btnRock)
                {
                    btnRock.SetActive(false);
                }
            }
            else
            {
                if (btnPlay)
                {
                    btnPlay.SetActive(false);
                }
                if (btnInApp)
                {
                    btnInApp.SetActive(false);
                }
                if (btnBuy)
                {
                    btnBuy.SetActive(false);
                }
                if (btnRock)
                {
                    btnRock.SetActive(false);
                }
                if (currCard.isCanBuy)
                {
                    if (btnBuy)
                    {
                        btnBuy.SetActive(true);
                    }
                }
                else if (currCard.isInAppItem)
                {
                    if (btnInApp)
                    {
                        btnInApp.SetActive(true);
                    }
                }
                else
                {
                    if (btnRock)
                    {
                        btnRock.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// While a touch is held, the row is left alone. Once the touch is released, the focused card
    /// is eased back to the center with the same unscaled pull as SelectedCardToMove. With no
    /// TouchCheck assigned, it never pauses.
    /// </summary>
    IEnumerator AutoPositionRevision()
    {
        yield return null;
        Vector3 myPos = centerPos.position;
        while (true)
        {

            if (touchCheck != null && touchCheck.isTouch)
            {
                yield return null;
                continue;
            }
            if (currCard != null)
            {
                Vector3 check = myPos - currCard.transform.position;
                transform.position = Vector3.Lerp(transform.position, transform.position + check, Time.unscaledDeltaTime * 8);
            }
            yield return null;
        }
    }


}
