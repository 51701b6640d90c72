/*
 * Both MoveToBottom and ComeBackGame close the topmost popup through Popup_Manager.INSTANCE.
 */
using UnityEngine;

public class Parent_Pop : MonoBehaviour
{
	public void MoveToBottom()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public void ComeBackGame()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}
}
