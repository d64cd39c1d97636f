/*
 * Tracks hp and skill charge: Update adds elapsed time up to skillCoolTime, and a skill fires only
 * when the charge is full, which resets it. A hit from a ball of the same type runs that ball's
 * skill, the hidden one if a skill was reserved through GameManager.
 */
using UnityEngine;

/// <summary>
/// One hero of the party (tag "Player"). Its skill gauge fills over skillCoolTime seconds.
/// </summary>
public class Character : MonoBehaviour
{
    public CHARACTERTYPE myType;
    public SKILLAMOUNT skillAmount = SKILLAMOUNT.ONE;
    [HideInInspector] public CharacterSkillButton btnCharSkill;
    [HideInInspector] public CharacterSkillButton btnCharSkill2;
    public bool isCantPush;
    public float maxHp = 3f;
    public float hp;
    public float skillCoolTime = 10f;

    private float skillTime;

    private void OnEnable()
    {
        hp = maxHp;
    }

    private void Update()
    {
        AddSkillCoolTime(Time.deltaTime);
    }

    public float SkillCoolRatio()
    {
        // With skillTime 5 and skillCoolTime 10 the ratio is 0.5; the clamp keeps it at most 1.
        return Mathf.Clamp01(skillTime / skillCoolTime);
    }

    public void Skill()
    {
        FireSkill(0);
    }

    public void Skill2()
    {
        FireSkill(1);
    }

    private void FireSkill(int index)
    {
        if (SkillCoolRatio() >= 1f)
        {
            // Index 0 and 1 take the first and second Skill component in component order, so
            // Skill2 needs two Skill components.
            GetComponents<Skill>()[index].Fire();
            skillTime = 0f;
        }
    }

    public void AddSkillCoolTime(float seconds)
    {
        skillTime = Mathf.Min(skillTime + seconds, skillCoolTime);
    }

    public void Heal(float amount)
    {
        // Capped at maxHp: hp 2.5 healed by 1 with maxHp 3 ends at 3.
        hp = Mathf.Min(hp + amount, maxHp);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        Ball ball = col.gameObject.GetComponent<Ball>();
        if (ball != null && ball.myCharType == myType)
        {
            // TakeSkillAction clears the reservation, so only the next matching hit gets the
            // hidden skill.
            if (GameManager.Instance.TakeSkillAction())
                ball.BallSkillHidden();
            else
                ball.BallSkillNormal();
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        EnemyBall enemyBall = col.GetComponent<EnemyBall>();
        if (enemyBall != null)
        {
            // hp floors at 0.
            hp = Mathf.Max(0f, hp - enemyBall.damage);
        }
    }
}
