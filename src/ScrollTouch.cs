/*
 * Drags a CharacterBarGroup by the pointer's movement along one screen axis, measured in world
 * units, and lets it coast afterwards. OnPointerDown captures a single pointer and records its
 * world position. OnDrag turns each step's difference into a move vector and keeps it in moveVec.
 * Update runs only while isSmooth is on and no pointer is held; it shrinks that shared vector each
 * frame and keeps applying it. Reset frees the pointer but leaves moveVec, so coasting starts from
 * the last drag step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollTouch : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public bool spaceWorld;
    public bool isReverse;
    /// <summary>
    /// -99 marks that no pointer is held; every handler compares against it or against the captured
    /// pointer id.
    /// </summary>
    private int touchID = -99;
    public CharacterBarGroup targetObject;
    private Transform targetTrans;
    public bool isSmooth;
    public bool moveX = true;
    public bool moveY = true;
    public bool moveZ = true;
    public TOUCHTYPE touchType = TOUCHTYPE.VERTICAL;
    public float speed = 1f;
    private Vector2 touchPrevPosition = Vector2.zero;
    private Vector3 moveVec;
    public PointerEventData eventDataTemp;

    private void Awake()
    {
        if (targetObject != null)
        {
            targetTrans = targetObject.transform;
        }
    }

    #region EventSystem

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only the first pointer is captured; other presses are ignored until release or Reset.
        if (touchID != -99) { return; }

        eventDataTemp = eventData;

        touchID = eventData.pointerId;

        //터치가 시작되는 곳의 터치될 위치(스프라이트월드기준 좌표)
        touchPrevPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        UIManager.Instance.BlackScreenOff();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (touchID != eventData.pointerId) { return; }
        eventDataTemp = eventData;

        // targetTrans is cached only in Awake, so a target assigned later does not enable
        // dragging.
        if (targetTrans != null)
        {
            moveVec = Vector3.zero;
            // The flags form a 0/1 mask, and the single-axis distance is applied to every enabled
            // axis. Example: VERTICAL, speed 1, all flags on, pointer y from 2.0 to 2.3 gives
            // moveVec (0.3, 0.3, 0.3).
            moveVec.x = moveX ? 1f : 0f;
            moveVec.y = moveY ? 1f : 0f;
            moveVec.z = moveZ ? 1f : 0f;

            float distance = 0f;
            //이번 프레임에 드래그된 지점(스프라이트월드기준 좌표)
            Vector2 msPosition = Camera.main.ScreenToWorldPoint(eventData.position);
            switch (touchType)
            {
                case TOUCHTYPE.VERTICAL:
                    distance = msPosition.y - touchPrevPosition.y;
                    break;

                case TOUCHTYPE.HORIZONTAL:
                    distance = msPosition.x - touchPrevPosition.x;
                    break;
            }
            if (isReverse)
            {
                distance *= -1f;
            }
            // A step of 1.5 world units or more in one event, either way, is dropped and the
            // previous position is kept. The next event is then measured from the older point.
            // A dropped step leaves no inertia behind.
            if (Mathf.Abs(distance) < 1.5f)
            {
                moveVec *= distance * speed;
                targetObject.Move(moveVec, spaceWorld ? Space.World : Space.Self);
                touchPrevPosition = msPosition;
            }
            else
            {
                moveVec = Vector3.zero;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (touchID != eventData.pointerId) { return; }

        Reset();

        eventDataTemp = eventData;
        UIManager.Instance.BlackScreenOn();
    }

    #endregion EventSystem

    public void Reset()
    {
        touchID = -99;
        touchPrevPosition = Vector3.zero;
        eventDataTemp = null;
    }

    private void Update()
    {
        //관성효과
        if (!isSmooth) { return; }
        if (touchID != -99) { return; }

        // Each frame keeps about 1 - 2·deltaTime of the vector; at deltaTime 0.02 that is 96%, so
        // it fades gradually with no fixed end.
        moveVec = Vector3.Lerp(moveVec, Vector3.zero, Time.deltaTime * 2f);
        targetObject.Move(moveVec, spaceWorld ? Space.World : Space.Self);
    }
}
