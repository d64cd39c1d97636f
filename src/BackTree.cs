using DG.Tweening;
using UnityEngine;

public class BackTree : MonoBehaviour
{
	public Transform frontTree;

	public Transform backTree;

	public void TreeOn()
	{
		// Both trees close to x = 0 with an overshoot.
		frontTree.DOMoveX(0f, 0.5f).SetEase(Ease.OutBack);
		backTree.DOMoveX(0f, 0.5f).SetEase(Ease.OutBack);
	}

	public void TreeOff()
	{
		// After 0.3 s the trees jitter ±0.05 in opposite directions in 0.06 s steps, about 0.36 s
		// of shaking.
		frontTree.DOMoveX(0.05f, 0.06f).SetDelay(0.3f);
		backTree.DOMoveX(-0.05f, 0.06f).SetDelay(0.3f);
		float num = 0.36f;
		float num2 = 0.06f;
		frontTree.DOMoveX(-0.05f, 0.06f).SetDelay(num);
		backTree.DOMoveX(0.05f, 0.06f).SetDelay(num);
		num += num2;
		Invoke("TreeSound2", num);
		frontTree.DOMoveX(0.05f, num2).SetDelay(num);
		backTree.DOMoveX(-0.05f, num2).SetDelay(num);
		num += num2;
		frontTree.DOMoveX(-0.05f, num2).SetDelay(num);
		backTree.DOMoveX(0.05f, num2).SetDelay(num);
		num += num2;
		frontTree.DOMoveX(0.05f, num2).SetDelay(num);
		backTree.DOMoveX(-0.05f, num2).SetDelay(num);
		num += num2;
		frontTree.DOMoveX(-0.05f, num2).SetDelay(num);
		// The next stage starts once shaking ends, before the trees slide apart to ±8 after a
		// further 0.2 s.
		backTree.DOMoveX(0.05f, num2).SetDelay(num).OnComplete(delegate
		{
			GameManager.Instance.MoveStageStart();
		});
		num += num2;
		Invoke("TreeSound", num);
		frontTree.DOMoveX(-8f, 0.5f).SetDelay(num + 0.2f);
		backTree.DOMoveX(8f, 0.5f).SetDelay(num + 0.2f);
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
