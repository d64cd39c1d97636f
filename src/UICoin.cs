/*
 * Plays a coin animation and destroys its own object once the animator's first layer has played
 * its current state through once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICoin : MonoBehaviour
{
    private  Animator anim;

    private void Awake()
    {
        anim = this.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        StartCoroutine(UpdateCorou());
    }

    /// <summary>
    /// The first yield skips a frame before reading state info. After that it polls every frame,
    /// and a normalizedTime of 1 or more means one full play of the current state.
    /// </summary>
    IEnumerator UpdateCorou()
    {
        yield return null;
        while (true)
        {
            AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.normalizedTime >= 1f)
            {
                Destroy(this.gameObject);
                break;
            }
            yield return null;
        }
    }
}
