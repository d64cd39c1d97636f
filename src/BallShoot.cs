using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Aims from GameManager.ballStartPosition toward the pointer and fires the balls on release.
/// TouchManager calls it directly, so all work happens inside the calls.
/// </summary>
public class BallShoot : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public List<Ball> balls;

    private Vector3 aimPoint;

    public void OnPointerDown(PointerEventData eventData)
    {
        Aim(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Aim(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Aim(eventData);
        Vector3 startPosition = GameManager.Instance.ballStartPosition;
        Vector3 dir = aimPoint - startPosition;
        foreach (Ball ball in balls)
        {
            if (ball.gameObject.activeSelf)
            {
                ball.transform.position = startPosition;
                ball.Fire(dir);
            }
        }
        GameManager.Instance.isBallShoot = true;
        GameManager.Instance.isNowPlaying = true;
        // The press was also handed to ScrollTouch (black screen off); release it there as its own
        // release would.
        TouchManager.Instance.ScrollTouchReset();
        UIManager.Instance.BlackScreenOn();
    }

    private void Aim(PointerEventData eventData)
    {
        aimPoint = Camera.main.ScreenToWorldPoint(eventData.position);
        aimPoint.z = 0f;
    }
}
