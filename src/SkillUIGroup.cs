/*
 * Fills six skill buttons from the first three characters in the game's character bar, two slots
 * per character, and plays a banner pop-in on enable.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SkillUIGroup : MonoBehaviour
{
    public CharacterSkillButton[] chars;
    public RectTransform bannerTrans;

    private void OnEnable()
    {
        if (bannerTrans)
        {
            bannerTrans.localScale = new Vector3(0.01f, 1f, 1f);
            // Stretches the banner from 1% width to full over 0.2 s after a 0.05 s delay, on
            // unscaled time so it plays while the game is paused.
            bannerTrans.DOScale(1f, 0.2f).SetDelay(0.05f).SetUpdate(true);
        }
        Reset();
    }

    public void Reset()
    {
        List<Character> characters = GameManager.Instance.characterBarGroup.characterList;

        // With an empty list no slot is touched, so every button keeps its current shown state.
        if (characters.Count > 0)
        {
            int index = 0;
            // Character i owns slots 2i and 2i+1: the first skill always, the second only for
            // SKILLAMOUNT.TWO. Example: with two characters, where only the second has two skills,
            // slots 0, 2 and 3 are shown. chars needs six entries.
            for (int i = 0; i < 3; i++)
            {
                if (i < characters.Count)
                {
                    chars[index].gameObject.SetActive(true);
                    chars[index].SetCharacter(characters[i]);
                    chars[index].skillFire = characters[i].Skill;
                    if (characters[i].skillAmount == SKILLAMOUNT.TWO)
                    {
                        chars[index + 1].gameObject.SetActive(true);
                        chars[index + 1].SetCharacter(characters[i], 2);
                        chars[index + 1].skillFire = characters[i].Skill2;
                    }
                    else
                    {
                        chars[index + 1].gameObject.SetActive(false);
                    }
                }
                else
                {
                    chars[index].gameObject.SetActive(false);
                    chars[index + 1].gameObject.SetActive(false);
                }
                index += 2;
            }

            for (int i = index; i < 6; i++)
            {
                chars[i].gameObject.SetActive(false);
            }
        }
    }
}
