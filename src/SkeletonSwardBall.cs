/*
 * An EnemyBall subtype that keeps EnemyBall's launch, timeout and trigger behaviour as they are.
 */
using UnityEngine;

public class SkeletonSwardBall : EnemyBall
{
    Color mySwardColor;
    public void SetSwardColor(int num)
    {
        switch (num)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
        }

    }
}
