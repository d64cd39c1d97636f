/*
 * Shows up to three of the game manager's characters in fixed dock slots, filling the slots in
 * list order and hiding the rest. Start runs this once, and Reset can run it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class DockCharacter : MonoBehaviour
{
    public CharacterInfo[] chars;

    private void Start()
    {
        Reset();
    }

    public void Reset()
    {
        List<Character> list = GameManager.Instance.characterBarGroup.characterList;
        
        if (list.Count > 0)
        {
            // Three slots are assumed, so chars needs at least three entries. With two characters,
            // slots 0 and 1 are filled and slot 2 is hidden. An empty list leaves every slot as it
            // was.
            for (int i = 0; i < 3; i++)
            {
                if (i < list.Count)
                {
                    chars[i].SetCharacter(list[i]);
                    chars[i].gameObject.SetActive(true);
                }
                else
                {
                    chars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
