/*
 * Base for every character ball, driven by Unity's 2D physics. A pooled ball is reset in OnEnable
 * and held kinematic until a Fire method gives it an impulse and registers it with GameManager;
 * OnDisable unregisters it. Collisions cap speed at maxSpeed, refire a ball that keeps bouncing at
 * one height, kick a ball resting against a wall, and call the CollisionBlockAction and
 * CollisionOnlyEnemy hooks. Subclasses set myCharType in Awake and override the hooks and the two
 * skill methods, while buffs, slow and trail colour are handled here for all of them.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody2D))]
public class Ball : MonoBehaviour
{
    //참조들!!!!
    [HideInInspector]
    public Transform transform;
    [HideInInspector]
    public Rigidbody2D rigidbody2D;
    public Collider2D collider2D;

    public float moveSpeed = 5f;
    public float maxSpeed = 7f;
    public float damage = 1f;

    /// <summary>
    /// Seconds of unbroken contact before OnCollisionStay2D kicks the ball loose.
    /// </summary>
    protected float collisionIntervalTime = 0.3f;
    protected bool isFire;              //한번 발사했는지 확인함 (다른 이유로 b2,b3 계속 팅기면 안되니까?)

    public bool isSlow = false;

    /// <summary>
    /// The value damage is put back to on every OnEnable.
    /// </summary>
    public float startDamage = 1f;

    public Gradient buffOnGradient;
    TrailRenderer trailRenderer;

    public Gradient buffOffGradient;

    public Gradient buffOffMagic;
    public Gradient buffOffMelee;

    public bool isAllType = false;

    public CHARACTERTYPE myCharType;

    /// <summary>
    /// Slow and UnSlow are exact inverses (0.25 and 4), so each UnSlow must follow one Slow. isSlow
    /// also makes the Fire methods use a quarter of the impulse.
    /// </summary>
    public void Slow()
    {
        rigidbody2D.velocity = rigidbody2D.velocity * 0.25f;
        isSlow = true;
        rigidbody2D.gravityScale = rigidbody2D.gravityScale * 0.25f;
    }

    public void UnSlow()
    {
        rigidbody2D.velocity = rigidbody2D.velocity * 4f;
        isSlow = false;
        rigidbody2D.gravityScale = rigidbody2D.gravityScale * 4f;
    }

    /// <summary>
    /// Doubles damage only once: isBuffBall blocks stacking, so a second BuffOn while buffed
    /// changes nothing.
    /// </summary>
    public void BuffOn()
    {
        if(isBuffBall)
            return;
        damage = damage * 2f;
        isBuffBall = true;
		Debug.Log("buffCall!");
		if (trailRenderer)
			trailRenderer.colorGradient = buffOnGradient;
    }

    public void BuffOff()
    {
        // Halves whatever damage is current, so changes made while buffed carry over; for example,
        // 1 buffed to 2, plus 0.5 from a skill is 2.5, which becomes 1.25 after BuffOff.
        if (isBuffBall)
            damage = damage * 0.5f;
        isBuffBall = false;
        Debug.Log("buffoffCall!");
        if (trailRenderer)
        {
            // All-type balls take the melee or magic trail from whichever of GameManager's two
            // damage-up values is larger; a tie picks melee.
            if (isAllType)
            {
                if (GameManager.Instance.PHYSICSDAMAGEUP >= GameManager.Instance.MAGICDAMAGEUP)
                    trailRenderer.colorGradient = buffOffMelee;
                else
                    trailRenderer.colorGradient = buffOffMagic;
            }
            else
                trailRenderer.colorGradient = buffOffGradient;
        }
    }

    /// <summary>
    /// Components are fetched once here. collider2D is not looked up and comes only from the
    /// Inspector, hence the null checks where it is used.
    /// </summary>
    public virtual void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        transform = GetComponent<Transform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        trailRenderer = GetComponent<TrailRenderer>();
        heightSave = new List<float>();
    }

    /// <summary>
    /// Resets a ball taken from the pool: no gravity or spin, kinematic and unfired, unbuffed with
    /// damage at startDamage, base trail, and scale one, which undoes growth such as WarriorBall's.
    /// Velocity is left to ReadyShoot and the Fire methods.
    /// </summary>
    public virtual void OnEnable()
    {
        rigidbody2D.gravityScale = 0;
        rigidbody2D.angularVelocity = 0f;
        rigidbody2D.isKinematic = true;    //발사 전에는 안움직이도록
        isFire = false;
        if (collider2D != null)
            collider2D.isTrigger = false;
        isBuffBall = false;
        heightSave.Clear();
        damage = startDamage;
        if (trailRenderer)
        {
            if (isAllType)
            {
                if (GameManager.Instance.PHYSICSDAMAGEUP >= GameManager.Instance.MAGICDAMAGEUP)
                    trailRenderer.colorGradient = buffOffMelee;
                else
                    trailRenderer.colorGradient = buffOffMagic;
            }
            else
                trailRenderer.colorGradient = buffOffGradient;
        }

        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Parks the ball at rest for launching and re-enables its collider.
    /// </summary>
    public void ReadyShoot()
    {
        rigidbody2D.velocity = Vector3.zero;
        rigidbody2D.gravityScale = 0;
        rigidbody2D.angularVelocity = 0f;
        rigidbody2D.isKinematic = true;    //발사 전에는 안움직이도록
        if (collider2D)
            collider2D.enabled = true;

    }
    protected SpriteRenderer spriteRenderer;
    protected float collisionTotalTime = 0;         //벽에 있던시간 초기화
    public List<float> heightSave;
    protected virtual void ColorReset()
    {
        if (spriteRenderer != null)
            spriteRenderer.color = Color.white;
    }

    bool isBuffBall = false;

    void OnDisable()
    {
        // Unregisters from GameManager whenever the ball is deactivated, for example when it
        // returns to the pool.
        GameManager.Instance.RemoveBallSet(this);
        StopAllCoroutines();
    }

    /// <summary>
    /// Launches in a random direction drawn from the unit square and normalized. Unless
    /// isIgnoreFire is set, a ball already fired since its last OnEnable is left alone.
    /// </summary>
    public virtual void Fire(bool isIgnoreFire = false , bool addBallList = true)
    {
        if (!isIgnoreFire && isFire)
            return;
        isFire = true;
        Vector2 dir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));

        if (rigidbody2D.isKinematic)
            rigidbody2D.isKinematic = false;

        rigidbody2D.gravityScale = 0;
        // Velocity is zeroed before the impulse so the new speed does not add to the old; with
        // mass 1 the ball leaves at moveSpeed.
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(dir.normalized * moveSpeed * (isSlow ? 0.25f : 1f), ForceMode2D.Impulse);

        if(addBallList)
            GameManager.Instance.AddBallSet(this);
    }

    /// <summary>
    /// Same as the random Fire but along dir; only the direction of dir counts, since it is
    /// normalized.
    /// </summary>
    public virtual void Fire(Vector3 dir, bool isIgnoreFire = false, bool addBallList = true)
    {
        if (!isIgnoreFire && isFire)
            return;
        if (rigidbody2D.isKinematic)
            rigidbody2D.isKinematic = false;
        isFire = true;
        rigidbody2D.gravityScale = 0;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(dir.normalized * moveSpeed * (isSlow ? 0.25f : 1f), ForceMode2D.Impulse);
        if (addBallList)
            GameManager.Instance.AddBallSet(this);
    }

    public virtual void FireKeepSpeed(Vector3 dir, bool isIgnoreFire = false , bool addBallList = true)        //스피드룰을 타는 볼들을 위해. 
    {
        if (!isIgnoreFire && isFire)
            return;
        if (rigidbody2D.isKinematic)
            rigidbody2D.isKinematic = false;
        isFire = true;
        rigidbody2D.gravityScale = 0;

        // Speed is read before velocity is zeroed, so the ball keeps its current speed plus 0.2,
        // capped at maxSpeed, instead of using moveSpeed; for example, 6.9 becomes 7, and a ball
        // at rest leaves at 0.2.
        float speed = rigidbody2D.velocity.magnitude;
        speed = Mathf.Min(speed + 0.2f, maxSpeed);
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(dir.normalized * speed * (isSlow ? 0.25f : 1f), ForceMode2D.Impulse);
        if(addBallList)
            GameManager.Instance.AddBallSet(this);
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    {
        // Any new contact restarts the wall timer used by OnCollisionStay2D.
        collisionTotalTime = 0;
        
        if (!col.gameObject.CompareTag("TopWall"))
        { //위에서는 안됨.
            // heightSave holds the heights of the most recent contacts with anything but the top
            // wall.
            heightSave.Add(transform.position.y);
            if (heightSave.Count > 7)
            {
                // The eighth entry pushes the oldest out, so the check compares seven heights,
                // that is, six neighbouring pairs.
                heightSave.Remove(heightSave[0]);
                bool isContinue = true;
                for (int i = 1; i < heightSave.Count; i++)
                {
                    int prevIndex = i - 1;
                    if (Mathf.Abs(heightSave[i] - heightSave[prevIndex]) > 0.2f)
                    {
                        isContinue = false;
                    }
                }

                // If every neighbouring pair differs by at most 0.2, the ball is bouncing flat and
                // is refired in a random direction with isFire ignored; for example, heights 1.0,
                // 1.1, 1.0, 0.95, 1.05, 1.1, 1.0 trigger it.
                if (isContinue)
                {
                    Fire(true , true);
                }
            }
        }


        // Every collision except with the player runs CollisionBlockAction, walls and enemies
        // included; enemies also run CollisionOnlyEnemy.
        if (!col.gameObject.CompareTag("Player")) { //플레이어에서는 안됨. 
            CollisionBlockAction();
        }

        if (col.gameObject.CompareTag("Enemy")) {
            CollisionOnlyEnemy();
        }

        // Caps speed after the hooks while keeping direction; for example, 9 units per second is
        // cut to a maxSpeed of 7.
        float speed = rigidbody2D.velocity.magnitude;
        speed = Mathf.Min(speed, maxSpeed);
        rigidbody2D.velocity = rigidbody2D.velocity.normalized * speed;
    }

    public virtual void CollisionBlockAction() { }
    public virtual void CollisionOnlyEnemy() { }

    protected virtual void CollisionBlockSound() {
    }
    protected virtual void CollisionBarSound() {
    }

    public virtual void OnCollisionStay2D(Collision2D col)
    {

        // Counts contact time in fixed steps; at a 0.02 second step, 15 calls reach the 0.3 second
        // interval.
        collisionTotalTime += Time.fixedDeltaTime;
        if (collisionTotalTime >= collisionIntervalTime) { //일정 시간 이상 벽에 답에 있으면 킥 스타트!!
            
            // Against the top wall the ball is pushed down. Against anything else it is pushed
            // sideways away from the other object's centre, and to the left when their x values
            // are equal.
            Vector3 distance = transform.position - col.transform.position;
            if (col.gameObject.CompareTag("TopWall"))
            {
                rigidbody2D.AddForce(Vector2.down * 2, ForceMode2D.Impulse);
            }
            else if(distance.x > 0)
            {
                rigidbody2D.AddForce(Vector2.right * 2, ForceMode2D.Impulse);
            }
            else
            {
                rigidbody2D.AddForce(Vector2.left * 2, ForceMode2D.Impulse);
            }
           

            // The timer restarts, so another kick comes only after another full interval of
            // contact.
            collisionTotalTime = 0;
        }
    }

    //////////이제 스킬스킬!

    public virtual void BallSkillNormal()
    {

    }

    public virtual void BallSkillHidden()
    {

    }

}
