/*
 * Musician ball. The normal skill bursts two note particles and passes this ball to
 * characterBarGroup for the skill cool time of nearby characters, while the hidden skill asks for
 * all characters.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class MuseBall : Ball
{
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.MUSICIAN;
    }

    public override void BallSkillNormal()
    {
        ParticleManager.Instance.ParticleBurst("Note", 2, transform.position, Quaternion.identity, 1f);
        GameManager.Instance.characterBarGroup.AddSkillCoolTimeNearCharacter(this);
    }

    public override void BallSkillHidden()
    {
        GameManager.Instance.characterBarGroup.AddSkillCoolTimeAllCharacter( );
    }
}
