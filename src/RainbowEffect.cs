/*
 * Plays a lightning bolt between two objects, holds a particle at the end object's position
 * shifted -2 in z, and fades a line across. Update raises Line_Alpha by three per second, so in
 * about a third of a second the line's start becomes transparent while its end becomes opaque. The
 * object returns to the pool after one second.
 */
using UnityEngine;
using DigitalRuby.LightningBolt;

public class RainbowEffect : MonoBehaviour
{
    public LightningBoltScript m_LightningBolt;
    public LineRenderer m_LineRenderer;
    public ParticleSystem m_Point;
    GameObject m_Start;
    GameObject m_End;

    private float Line_Alpha = 0f;

    public void SetInfo(GameObject start, GameObject end, float dis, float start_z = -2, float end_z = -2)
    {
        m_Start = start;
        m_End = end;

        m_LightningBolt.StartObject = m_Start;
        m_LightningBolt.EndObject = m_End;
        m_LightningBolt.StartPosition = new Vector3(0, 0, start_z);
        m_LightningBolt.EndPosition = new Vector3(0, 0, end_z);
        m_LightningBolt.Trigger();
        m_Point.transform.position = m_End.transform.position + new Vector3(0, 0, -2);
        m_Point.Play();

        Invoke("ReStore", 1f);

        Line_Alpha = 0f;
        m_LineRenderer.startColor = Color.white;
        m_LineRenderer.endColor = new Color(1, 1, 1, 0);
    }

    void Update()
    {
        if (m_End != null)
        {
            m_Point.transform.position = m_End.transform.position + new Vector3(0, 0, -2);

            if (Line_Alpha < 1)
            {
                Line_Alpha += Time.deltaTime * 3;
                m_LineRenderer.startColor = new Color(1, 1, 1, 1 - Line_Alpha);
                m_LineRenderer.endColor = new Color(1, 1, 1, Line_Alpha);
            }            
        }
    }

    public void ReStore()
    {
        ObjectPool.Instance.Restore(this.gameObject);
    }
}
