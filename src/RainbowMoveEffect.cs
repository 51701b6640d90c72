/*
 * Moves this effect from a start item to an end item while a scale tween plays, and shakes and
 * grows the end item just before arrival. SetInfo schedules DoMove after 0.1 s and OnVibration at
 * the move time minus the vibration window. It also schedules RePosition at the move time, which
 * stops the shake and restores the end item, and ReStore 1.4 s later, which returns the object to
 * the pool.
 */
using DG.Tweening;
using UnityEngine;

public class RainbowMoveEffect : MonoBehaviour
{
#pragma warning disable
    [SerializeField]
    private GameObject m_StartItem;
    [SerializeField]
    private GameObject m_EndItem;
    [SerializeField]
    private float m_Time;
    [SerializeField]
    private TweenScale tweenScale;

    private Board m_Board;
#pragma warning restore

    //  vibration
    private bool vibration;
    private bool on = true;
    public float VibrationTime = 0.8f;
    private float m_VibrationTime;

    private Vector3 m_EndPos = Vector3.zero;
    

    public void SetInfo(GameObject start, GameObject end, float time = 0.9f)
    {
        start.transform.position += new Vector3(0, 0, -0.15f);
        m_StartItem = start;
        m_EndItem = end;
        m_Time = time;
        m_EndPos = m_EndItem.transform.position;
        transform.position = m_StartItem.transform.position;

        tweenScale.duration = m_Time;

        Invoke("ReStore", m_Time + 1.4f);
        Invoke("RePosition", m_Time);

        // The move starts 0.1 s late; vibration fills the last VibrationTime before the move time.
        Invoke("DoMove", 0.1f);

        // With the default time 0.9 and VibrationTime 0.8, shaking starts at 0.1 s. A shorter time
        // clamps the window, so the delay is never negative.
        m_VibrationTime = VibrationTime;
        if (m_VibrationTime > time)
            m_VibrationTime = time;

        Invoke("OnVibration", m_Time - m_VibrationTime);
    }

    /// <summary>
    /// Alternate frames push the end item 0.05 right and then left in x.
    /// </summary>
    void Update()
    {
        if (m_StartItem != null && m_EndItem != null)
        {
            if (vibration)
            {
                if (on)
                    m_EndItem.transform.position += new Vector3(0.05f, 0, 0f);
                else
                    m_EndItem.transform.position += new Vector3(-0.05f, 0, 0f);                
            }
            on = !on;
        }
    }

    void OnVibration()
    {
        m_EndItem.transform.DOScale(m_EndItem.transform.localScale.x * 1.2f, m_VibrationTime);
        vibration = true;
    }

    void DoMove()
    {
        Vector3 pos = m_EndItem.transform.position;
        // The target is read when DoMove runs, 2 toward negative z from the end item. The scale
        // tween is reset first so that a pooled instance replays from its start.
        pos -= new Vector3(0, 0, 2);

        transform.DOMove(pos, m_Time);
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }

    void ReStore()
    {
        vibration = false;
        m_StartItem = null;
        m_EndItem = null;
        ObjectPool.Instance.Restore(this.gameObject);
    }

    void RePosition()
    {
        // The shake and growth stop; only x goes back to the stored end position, scale is forced
        // to one and the piece is reactivated.
        vibration = false;
        m_EndItem.transform.DOKill();
        Vector3 pos = m_EndItem.transform.position;
        pos.x = m_EndPos.x;
        m_EndItem.transform.position = pos;
        m_EndItem.transform.localScale = Vector3.one;
        m_EndItem.SetActive(true);
    }
}
