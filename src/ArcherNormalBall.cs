/*
 * Extra ball fired by the archer skills; it takes the enum's end value as its type instead of a
 * character type.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class ArcherNormalBall : Ball
{
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.CHARACTERTYPE_END;
    }
}
