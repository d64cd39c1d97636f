/*
 * A goblin bomb that releases skillSrc, then deactivates, either when it falls to within 0.7 units
 * above the character bar or when a trigger hits it.
 */
using UnityEngine;

public class GoblinBombBall : EnemyBall
{
    public GameObject skillSrc;

    private void LateUpdate()
    {
        if (transform.position.y < GameManager.Instance.characterBarGroup.transform.position.y + 0.7f)
        {
            if (skillSrc != null)
            {
                GameObject obj = Instantiate(skillSrc, transform.position, Quaternion.identity);
                obj.transform.localScale = Vector3.one;
            }

            gameObject.SetActive(false);
        }
    }

    public override void OnTriggerEnterBeforeAction()
    {
        GameObject obj = Instantiate(skillSrc, transform.position, Quaternion.identity);
        obj.transform.localScale = Vector3.one;

    }
}
