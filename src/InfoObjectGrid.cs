/*
 * Collects the InfoObject entries under this object when it wakes and offers SetCharacterInfo,
 * which branches on a CHARACTERTYPE with one case per listed type.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoObjectGrid : MonoBehaviour
{
    InfoObject[] infos; 
    
	// Use this for initialization
	void Awake ()
    {
        // GetComponentsInChildren searches this object and its descendants, active ones only by
        // default, so entries under an inactive child are left out. The array is built once and
        // does not see entries added later.
        infos = GetComponentsInChildren<InfoObject>();

    }

    /// <summary>
    /// A CHARACTERTYPE value with no case here matches nothing, and the method returns without
    /// effect.
    /// </summary>
    public void SetCharacterInfo(CHARACTERTYPE charType)
    {
        switch(charType)
        {
            case CHARACTERTYPE.MAGE:
            {
                break;
            }
            case CHARACTERTYPE.BERSERKER:
            {
                break;
            }
            case CHARACTERTYPE.WARRIOR:
            {
                break;
            }
            case CHARACTERTYPE.ARCHER:
            {
                break;
            }
            case CHARACTERTYPE.HEALER:
            {
                break;
            }
            case CHARACTERTYPE.THIEF:
            {
                break;
            }
            case CHARACTERTYPE.GRIMREAPER:
            {
                break;
            }
            case CHARACTERTYPE.JOKER:
            {
                break;
            }
            case CHARACTERTYPE.NECRO:
            {
                break;
            }
            case CHARACTERTYPE.BABARIAN:
            {
                break;
            }
            case CHARACTERTYPE.DRUID:
            {
                break;
            }
            case CHARACTERTYPE.ELEMENTALMASTER:
            {
                break;
            }
            case CHARACTERTYPE.MAGEWARRIOR:
            {
                break;
            }
            case CHARACTERTYPE.MUSICIAN:
            {
                break;
            }
            case CHARACTERTYPE.FIGHTER:
            {
                break;
            }

        }
    }
}
