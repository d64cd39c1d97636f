/*
 * Routes ball effects to heroes: a healer ball heals, and a ball's charge charges, the hero
 * nearest that ball. A card charge reaches every hero, and any ShootObject touching the bar adds
 * one coin.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The party's bar: moved by ScrollTouch, it heals and charges the heroes it holds and collects coins.
/// </summary>
public class CharacterBarGroup : MonoBehaviour
{
    public List<Character> characterList;
    public float skillChargeTime = 1f;

    public void Move(Vector3 vec, Space space)
    {
        transform.Translate(vec, space);
    }

    public void HealCheckForHealBall(HealerBall ball)
    {
        // NearestCharacter returns null when characterList is empty, so both nearest-hero calls
        // need at least one hero.
        NearestCharacter(ball.transform.position).Heal(ball.healAmount);
    }

    public void AddSkillCoolTimeNearCharacter(Ball ball)
    {
        NearestCharacter(ball.transform.position).AddSkillCoolTime(skillChargeTime);
    }

    public void AddSkillCoolTimeAllCharacter()
    {
        foreach (Character character in characterList)
        {
            character.AddSkillCoolTime(skillChargeTime);
        }
    }

    private Character NearestCharacter(Vector3 position)
    {
        Character nearest = null;
        float minDistance = float.MaxValue;
        foreach (Character character in characterList)
        {
            float distance = Vector3.Distance(character.transform.position, position);
            // Strict less-than keeps the earlier hero in the list when two are equally near.
            if (distance < minDistance)
            {
                minDistance = distance;
                nearest = character;
            }
        }
        return nearest;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<ShootObject>() != null)
        {
            PlayerInfo.Instance.Coin += 1;
        }
    }
}
