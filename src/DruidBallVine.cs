/*
 * Area that slows enemies. Entering its trigger sets an enemy's slow ratio and records the enemy,
 * and leaving sets the ratio back to 1. After duration seconds it restores 1 on every enemy still
 * recorded and destroys itself.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using DG.Tweening;

[RequireComponent(typeof(CircleCollider2D))]
public class DruidBallVine : MonoBehaviour
{
    float totalTime = 0;
    public float slowRatio = 0.5f;
    public float duration = 3f;

    /// <summary>
    /// Because this is a set, an enemy with several colliders is recorded only once.
    /// </summary>
    HashSet<Enemy> enemySet = new HashSet<Enemy>();
	// Update is called once per frame
	void Update ()
    {
        // Lifetime counts from creation in scaled time; the default duration is 3 seconds.
        totalTime += Time.deltaTime;
        if(totalTime >= duration)
        {
            foreach (var item in enemySet)
            {
                item.SetSlowRatio(1f);
            }

            Destroy(gameObject);
        }
	}

    private void OnEnable()
    {
        // Starts invisible at a random rotation and grows to scale 1 in 0.8 seconds; DruidBall
        // replaces this tween with one ending at its vineSize.
        transform.localScale = Vector3.zero;
        transform.localRotation = Quaternion.Euler( 0f, 0f, Random.Range( 0f , 360f));
        transform.DOKill();
        transform.DOScale(1f, 0.8f).SetEase(Ease.OutBack);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Enemy enemyScript = col.GetComponent<Enemy>();
        if(enemyScript == null)
        {
            // Falls back to the parent so that hits on an enemy's child colliders still find the
            // Enemy.
            enemyScript = col.GetComponentInParent<Enemy>();
        }
        if (enemyScript != null)
        {
            enemyScript.SetSlowRatio(slowRatio);
            enemySet.Add(enemyScript);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        Enemy enemyScript = col.GetComponent<Enemy>();
        if (enemyScript == null)
        {
            enemyScript = col.GetComponentInParent<Enemy>();
        }
        if (enemyScript != null)
        {
            enemySet.Remove(enemyScript);
            enemyScript.SetSlowRatio(1f);
        }
    }
}
