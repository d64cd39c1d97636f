using UnityEngine;

/// <summary>
/// Opens the hero info popup for the CustomizeCard (among its children) nearest centerPos.
/// </summary>
public class CardCenterChecker : MonoBehaviour
{
    public CardInfoPopup cardInfoPopup;
    public Transform centerPos;

    public void InfoPopupOn()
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
        cardInfoPopup.gameObject.SetActive(true);
        cardInfoPopup.SetCharacter(nearest.myType);
    }
}
