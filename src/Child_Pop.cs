/*
 * MoveToTop closes the topmost open popup through Popup_Manager.INSTANCE.
 */
using UnityEngine;

public class Child_Pop : MonoBehaviour
{
	public void MoveToTop()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}
}
