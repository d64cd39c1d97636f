/*
 * Shows a hero's display name, taken from PlayerInfo by the hero's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInfo : MonoBehaviour
{
    public Text nameText;

    public void SetCharacter(Character character)
    {
        nameText.text = PlayerInfo.Instance.GetCharacterTypeText(character.myType);
    }
}
