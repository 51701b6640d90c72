/*
 * Plays a lightning bolt from one object to another and keeps a particle effect at the end
 * object's position shifted by -2 in z, following it every frame. SetInfo starts both and
 * schedules a return to the object pool after one second.
 */
using UnityEngine;
using DigitalRuby.LightningBolt;

public class GhostEffect : MonoBehaviour
{
    public LightningBoltScript m_LightningBolt;
    public ParticleSystem m_Point;
    GameObject m_Start;
    GameObject m_End;

    public void SetInfo(GameObject start,GameObject end,float dis,float start_z = -2,float end_z = -2)
    {
        m_Start = start;
        m_End = end;

        m_LightningBolt.StartObject = m_Start;
        m_LightningBolt.EndObject = m_End;
        m_LightningBolt.StartPosition = new Vector3(0,0,start_z);
        m_LightningBolt.EndPosition = new Vector3(0,0,end_z);
        m_LightningBolt.Trigger();
        m_Point.transform.position = m_End.transform.position + new Vector3(0,0,-2);
        m_Point.Play();
        
        Invoke("ReStore",1f);
    }

    void Update()
    {
        m_Point.transform.position = m_End.transform.position + new Vector3(0,0,-2);
    }

    public void ReStore()
    {
        ObjectPool.Instance.Restore(this.gameObject);
    }
}
