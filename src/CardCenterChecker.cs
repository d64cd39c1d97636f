using System.Collections;
using UnityEngine;

/// <summary>
/// Gives each child CustomizeCard its hero, keeps the one nearest centerPos focused, and opens the
/// hero info popup for it.
/// </summary>
public class CardCenterChecker : MonoBehaviour
{
    public CardInfoPopup cardInfoPopup;
    public Transform centerPos;

    private CustomizeCard currCard;

    private void OnEnable()
    {
        foreach (CustomizeCard card in GetComponentsInChildren<CustomizeCard>())
        {
            card.SetCharacter(card.myType);
        }
        currCard = null;
        StartCoroutine(CheckNearCard());
    }

    /// <summary>
    /// Waits a frame so the cards' own OnEnable has reset them, then refocuses whenever another
    /// card becomes the nearest.
    /// </summary>
    IEnumerator CheckNearCard()
    {
        while (true)
        {
            yield return null;
            CustomizeCard nearest = NearestCard();
            if (nearest != currCard && nearest != null)
            {
                if (currCard != null)
                {
                    currCard.FocusOff();
                }
                currCard = nearest;
                currCard.FocusOn();
            }
        }
    }

    private CustomizeCard NearestCard()
    {
        CustomizeCard nearest = null;
        float minDistance = float.MaxValue;
        foreach (CustomizeCard card in GetComponentsInChildren<CustomizeCard>())
        {
            float distance = Vector3.Distance(card.transform.position, centerPos.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                nearest = card;
            }
        }
        return nearest;
    }

    public void InfoPopupOn()
    {
        cardInfoPopup.gameObject.SetActive(true);
        cardInfoPopup.SetCharacter(NearestCard().myType);
    }
}
