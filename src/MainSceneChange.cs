/*
 * Plays a fan transition: each descendant swings from -90 degrees out to a spread of angles,
 * holds, then swings on to 270 degrees, and the object then deactivates itself. OnEnable resets
 * the public phase flags and runs both phases from one coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MainSceneChange : MonoBehaviour
{
    public Transform[] myChildren;
    public bool isChangeOnOver;
    public bool isChangeOffOver;

	void Awake () {
        // Index 0 is this object's own transform, which is why every loop starts at 1. Deeper
        // descendants are included too.
        myChildren = GetComponentsInChildren<Transform>();
        for (int i = 1; i < myChildren.Length; i++)
        {
            myChildren[i].localRotation = Quaternion.Euler(0, 0, -90);
        }
    }

    private void OnEnable()
    {
        isChangeOnOver = false;
        isChangeOffOver = false;
        StartCoroutine(ChangeOnOffCoroutine());
    }

    public void ChangeOn()
    {
        for (int i = 1; i < myChildren.Length; i++)
        {
            myChildren[i].localRotation = Quaternion.Euler(0, 0, -90);
            // Angles step down by 23.3333 degrees: child 1 aims at 160, child 2 at about 136.7 and
            // child 3 at about 113.3. Delay plus duration is 1.2 s for every child; for example,
            // child 3 waits 0.2 s and turns for 1.0 s. So all children land together, and the last
            // child's callback marks the end.
            float targetAngle = 160 - ((i - 1) * 23.3333f);
            if( i == myChildren.Length - 1 )
            {
                myChildren[i].DOLocalRotateQuaternion(Quaternion.Euler(0, 0, targetAngle), 1.2f - ((i - 1) * 0.1f))
                            .SetEase(Ease.OutQuad)
                            .SetDelay((i - 1) * 0.1f)
                            .OnComplete(()=> {
                                isChangeOnOver = true;
                            });
            }
            else
            {
                myChildren[i].DOLocalRotateQuaternion(Quaternion.Euler(0, 0, targetAngle), 1.2f - ((i - 1) * 0.1f))
                            .SetEase(Ease.OutQuad)
                            .SetDelay((i - 1) * 0.1f);
            }
        }
    }
    IEnumerator ChangeOnOffCoroutine()
    {
        ChangeOn();
        // ChangeOn ends at about 1.2 s, so the fan holds for roughly 0.8 s.
        yield return new WaitForSeconds(2);
        ChangeOff();
    }
    public void ChangeOff()
    {

        // Runs in reverse so the last child leaves first; staggerIndex is 1 for the last child.
        for (int i = myChildren.Length - 1; i >= 1; i--)
        {
            float targetAngle = 270;
            int staggerIndex = myChildren.Length - i;
            // Child 1 starts last but still ends at 1.2 s, so its callback closes the phase. With
            // no descendants, nothing ends it and the object stays active.
            if( i == 1)
            {
                myChildren[i].DOLocalRotateQuaternion(Quaternion.Euler(0, 0, targetAngle), 1.2f - ((staggerIndex - 1) * 0.1f))
                    .SetDelay((staggerIndex - 1) * 0.1f)
                    .OnComplete(()=> {
                        ChangeOffOver();
                    });
            }
            else
            {
                myChildren[i].DOLocalRotateQuaternion(Quaternion.Euler(0, 0, targetAngle), 1.2f - ((staggerIndex - 1) * 0.1f))
                    .SetDelay((staggerIndex - 1) * 0.1f);
            }

        }
    }

    void ChangeOffOver()
    {
        isChangeOffOver = true;
        gameObject.SetActive(false);
    }
}
