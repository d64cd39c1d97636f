/*
 * Slides two tree transforms to world x 0 with an overshooting ease, or shakes them in opposite
 * directions and then slides them apart off screen. TreeOff chains separately delayed tweens, so
 * its timing rests on summed delays, and its last shake tween starts the GameManager's stage move.
 */
using DG.Tweening;
using UnityEngine;

public class BackTree : MonoBehaviour
{
	public Transform frontTree;

	public Transform backTree;

	public void TreeOn()
	{
		frontTree.DOMoveX(0f, 0.5f).SetEase(Ease.OutBack);
		backTree.DOMoveX(0f, 0.5f).SetEase(Ease.OutBack);
	}

	public void TreeOff()
	{
		frontTree.DOMoveX(0.05f, 0.06f).SetDelay(0.3f);
		backTree.DOMoveX(-0.05f, 0.06f).SetDelay(0.3f);
		// The first nudge ends at 0.36 s, and each later swing starts 0.06 s after the one before,
		// so the last swing ends at 0.66 s and the slide-out runs from 0.86 s to 1.36 s.
		float delay = 0.36f;
		float step = 0.06f;
		frontTree.DOMoveX(-0.05f, step).SetDelay(delay);
		backTree.DOMoveX(0.05f, step).SetDelay(delay);
		delay += step;
		Invoke("TreeSound2", delay);
		frontTree.DOMoveX(0.05f, step).SetDelay(delay);
		backTree.DOMoveX(-0.05f, step).SetDelay(delay);
		delay += step;
		frontTree.DOMoveX(-0.05f, step).SetDelay(delay);
		backTree.DOMoveX(0.05f, step).SetDelay(delay);
		delay += step;
		frontTree.DOMoveX(0.05f, step).SetDelay(delay);
		backTree.DOMoveX(-0.05f, step).SetDelay(delay);
		delay += step;
		frontTree.DOMoveX(-0.05f, step).SetDelay(delay);
		backTree.DOMoveX(0.05f, step).SetDelay(delay).OnComplete(delegate
		{
			GameManager.Instance.MoveStageStart();
		});
		delay += step;
		Invoke("TreeSound", delay);
		frontTree.DOMoveX(-8f, 0.5f).SetDelay(delay + 0.2f);
		backTree.DOMoveX(8f, 0.5f).SetDelay(delay + 0.2f);
	}

	private void TreeSound()
	{
		AudioManager.Instance.PlaySFX("stage_treemove2");
	}

	private void TreeSound2()
	{
		AudioManager.Instance.PlaySFX("stage_treemove");
	}
}
