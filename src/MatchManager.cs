/*
 * Awake publishes the component as Instance, so a later MatchManager replaces an earlier one.
 */
using UnityEngine;

public class MatchManager : MonoBehaviour
{
	public static MatchManager Instance;

	public int m_StageIndex;

	void Awake()
	{
		Instance = this;
	}
}
