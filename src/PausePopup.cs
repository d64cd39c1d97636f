/*
 * Animates the pause popup each time it is enabled. The dark backdrop fades in, then the banner,
 * buttons and small icons grow from nothing in a staggered order, all on unscaled time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : MonoBehaviour
{
    [SerializeField] private Image backGroundImage;
    [SerializeField] private RectTransform banner;
    [SerializeField] private RectTransform home;
    [SerializeField] private RectTransform resume;
    [SerializeField] private RectTransform[] minis;

    private void OnEnable()
    {
        backGroundImage.DOKill();
        backGroundImage.color = new Color(0, 0, 0, 0);
        float t = 0.15f;
        backGroundImage.DOColor(new Color(0, 0, 0, 0.85f), t).SetUpdate(true);

        banner.DOKill();
        banner.localScale = new Vector3(0, 1, 1);

        home.DOKill();
        home.localScale = Vector3.zero;

        resume.DOKill();
        resume.localScale = Vector3.zero;


        // t adds up the delays. The backdrop fades over 0.15s, the banner starts at 0.25s, home at
        // 0.35s, resume at 0.45s, and every entry in minis starts together at 0.55s. Each DOKill
        // before a reset stops tweens left over from an earlier opening.
        t += 0.1f;
        banner.DOScale(1, 0.2f).SetDelay(t).SetUpdate(true);
        t += 0.1f;
        home.DOScale(1, 0.2f).SetDelay(t).SetUpdate(true);
        t += 0.1f;
        resume.DOScale(1, 0.2f).SetDelay(t).SetUpdate(true);
        
        t += 0.1f;
        for (int i = 0; i < minis.Length; i++)
        {
            RectTransform mini = minis[i];
            mini.DOKill();
            mini.localScale = Vector3.zero;

            mini.DOScale(1, 0.3f).SetDelay(t).SetUpdate(true);
        }
    }

}
