using System.Collections;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float maxHp = 10f;
    public float hp;

    private void OnEnable()
    {
        hp = maxHp;
    }

    /// <summary>
    /// At 0 hp the enemy's object is deactivated.
    /// </summary>
    public void Hurt(float damage)
    {
        hp -= damage;
        if (hp <= 0f)
        {
            hp = 0f;
            gameObject.SetActive(false);
        }
    }

    public void GiveDotDamage(float damage, float duration, float interval)
    {
        StartCoroutine(DotDamage(damage, duration, interval));
    }

    /// <summary>
    /// One hit after each interval whose end still lies within duration.
    /// </summary>
    private IEnumerator DotDamage(float damage, float duration, float interval)
    {
        for (float elapsed = interval; elapsed < duration; elapsed += interval)
        {
            yield return new WaitForSeconds(interval);
            Hurt(damage);
        }
    }
}
