/*
 * Counts down from effectDuration on each enable, then stops the particle system with its children
 * and disables any CFX_Demo_Translate.
 */
using UnityEngine;

//auto-stop looped particle system after "EffectDuration" seconds.
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;	//duration for loop
	private float d;
    private void OnEnable()
    {
        d = effectDuration;
    }

    void Update ()
	{
		// After d reaches zero this check fails, so stopping happens once per enable.
		if (d > 0)
		{
			d -= Time.deltaTime;
			if (d <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate script = gameObject.GetComponent<CFX_Demo_Translate>();
				if (script != null)
				{
					script.enabled = false;
				}
			}
		}
	}
}
