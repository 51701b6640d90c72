/*
 * Keeps a stack of open popups: Popup_Push opens and records one, and Popup_Pop hides the one
 * opened last. Awake publishes the manager as INSTANCE for Child_Pop and Parent_Pop.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Manager : MonoBehaviour
{
	public static Popup_Manager INSTANCE;

	public List<GameObject> popup_list = new List<GameObject>();

	public int popup_index;

	private List<GameObject> m_OpenPopups = new List<GameObject>();

	void Awake()
	{
		INSTANCE = this;
	}

	/// <summary>
	/// Opens popup_list[popup_index] on top and sends it Init.
	/// </summary>
	public void Popup_Push()
	{
		GameObject popup = popup_list[popup_index];
		m_OpenPopups.Add(popup);
		popup.SetActive(true);
		popup.SendMessage("Init");
	}

	public void Popup_Pop()
	{
		// With no popup open, the index is -1 and the list access throws
		// ArgumentOutOfRangeException.
		GameObject popup = m_OpenPopups[m_OpenPopups.Count - 1];
		m_OpenPopups.RemoveAt(m_OpenPopups.Count - 1);
		popup.SetActive(false);
	}
}
