using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the tab-separated tables in Resources: LocalizeTable (id, text) and FoodTruckTable (one
/// truck a row, by grade). The first line of each is its header.
/// </summary>
public class TableDataManager : Singleton<TableDataManager>
{
	public List<FoodTruckinfo> m_Foodtruck = new List<FoodTruckinfo>();

	private Dictionary<int, string> m_Localize = new Dictionary<int, string>();

	void Awake()
	{
		foreach (string[] row in ReadTable("LocalizeTable"))
		{
			m_Localize.Add(int.Parse(row[0]), row[1]);
		}
		foreach (string[] row in ReadTable("FoodTruckTable"))
		{
			FoodTruckinfo info = new FoodTruckinfo();
			info.grade = int.Parse(row[0]);
			info.moveplus = int.Parse(row[1]);
			info.scoreplus = int.Parse(row[2]);
			info.butterflyplus = int.Parse(row[3]);
			info.goldplus = int.Parse(row[4]);
			info.bonusplus = int.Parse(row[5]);
			info.buyprice = int.Parse(row[6]);
			m_Foodtruck.Add(info);
		}
	}

	public string GetLocalizeText(int id)
	{
		return m_Localize[id];
	}

	private static List<string[]> ReadTable(string name)
	{
		List<string[]> rows = new List<string[]>();
		string[] lines = Resources.Load<TextAsset>(name).text.Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length > 0)
			{
				rows.Add(lines[i].TrimEnd('\r').Split('\t'));
			}
		}
		return rows;
	}
}
