/*
 * Abstract base each skill implements: Fire, a SkillFire coroutine, StopSkill.
 */
using System.Collections;
using UnityEngine;

public abstract class Skill : MonoBehaviour
{
    public abstract void Fire();
    public abstract IEnumerator SkillFire();
    public abstract void StopSkill();
}
