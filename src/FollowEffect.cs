/*
 * Each frame places this object at a fixed offset from its target, but only while the target's
 * world y is below 20; otherwise the object stays where it last was.
 */
using UnityEngine;

public class FollowEffect : MonoBehaviour
{
    public GameObject m_Target;
    public Vector3 m_Offset = Vector3.zero;

    public void Init(GameObject target,Vector3 offset)
    {
        m_Target = target;
        m_Offset = offset;
    }

    void Update()
    {
        if(m_Target != null)
        {
            if(m_Target.transform.position.y < 20)
                transform.position = m_Target.transform.position + m_Offset;
        }
    }
}
