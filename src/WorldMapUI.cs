/*
 * GoldRefresh shows GameData's gold with group separators and no decimals, for example 12345 as
 * "12,345" in English cultures.
 */
using UnityEngine;

public class WorldMapUI : MonoBehaviour
{
	public static WorldMapUI instance;

	public UILabel goldlabel;

	void Awake()
	{
		instance = this;
	}

	public void GoldRefresh()
	{
		goldlabel.text = GameManager.Instance.m_GameData.MyGold.ToString("N0");
	}
}
