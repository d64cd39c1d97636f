/*
 * Routes one pointer at a time to either the ball aimer or the scroller, reading
 * GameManager.isBallShoot again on every event. Before a shot, the aimer handles presses, drags
 * and releases. While a shot is in play and isNowPlaying is set, the scroller handles them
 * instead. It also shows and hides those objects around each touch and exposes a static Instance
 * for outside calls such as TouchUp.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchManager : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public ScrollTouch scrollTouch;
    public BallShoot ballShootTouch;
    public TouchPanel touchPanel;

    private PointerEventData eventData;
    private int touchID = -99;

    private static TouchManager sInstance = null;

    public static TouchManager Instance
    {
        get { return sInstance; }
        private set { }
    }

    private void Awake()
    {
        // The last Awake to run sets Instance; the setter does nothing.
        sInstance = this;
        scrollTouch.gameObject.SetActive(false);
        touchPanel.gameObject.SetActive(false);
        ballShootTouch.gameObject.SetActive(true);
    }

    #region EventSystem

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press that matches neither branch below still captures the pointer, so its later
        // events arrive here and do nothing until release.
        if (touchID != -99) { return; }

        touchID = eventData.pointerId;
        this.eventData = eventData;

        // The press is passed to the aimer, whose object stays shown until the release. The
        // scroller gets the same press as well; BallShoot releases it.
        if (!GameManager.Instance.isBallShoot)
        {
            scrollTouch.gameObject.SetActive(true);
            ballShootTouch.OnPointerDown(eventData);
            ballShootTouch.gameObject.SetActive(true);
            scrollTouch.OnPointerDown(eventData);
        }
        else if (GameManager.Instance.isNowPlaying)
        {
            // Pressing while a shot is in play hides the aimer and panel, scrolls instead, and
            // reserves a skill action.
            ballShootTouch.gameObject.SetActive(false);
            touchPanel.gameObject.SetActive(false);
            scrollTouch.gameObject.SetActive(true);

            scrollTouch.OnPointerDown(eventData);

            GameManager.Instance.ReserveSkillAction();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (touchID != eventData.pointerId) { return; }

        this.eventData = eventData;
        if (!GameManager.Instance.isBallShoot)
        {
            ballShootTouch.OnDrag(eventData);
        }
        else if (GameManager.Instance.isNowPlaying)
        {
            scrollTouch.OnDrag(eventData);
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (touchID != eventData.pointerId) { return; }

        this.eventData = eventData;
        // The flags are read again at release, so the release goes to the handler that matches the
        // current state, not the state at press.
        if (!GameManager.Instance.isBallShoot)
        {
            ballShootTouch.OnPointerUp(eventData);
            ballShootTouch.gameObject.SetActive(false);
        }
        else if (GameManager.Instance.isNowPlaying)
        {
            scrollTouch.OnPointerUp(eventData);
            scrollTouch.gameObject.SetActive(false);
        }

        Reset();
    }

    #endregion EventSystem

    public void Reset()
    {
        eventData = null;
        touchID = -99;
    }

    public void TouchUp()
    {
        // Ends the held touch from outside by replaying a release with the last stored event; with
        // no touch held, nothing happens.
        if (eventData != null)
        {
            OnPointerUp(eventData);
        }
    }

    public void ScrollTouchReset()
    {
        if (scrollTouch)
        {
            scrollTouch.Reset();
        }

        if (scrollTouch)
        {
            scrollTouch.gameObject.SetActive(false);
        }
    }
}
