/*
 * Sets up one album entry for a truck grade: a white background, a sprite named by the grade, and
 * a label numbered from one. Grade 0, for example, shows "1. " followed by localized text 58.
 */
using UnityEngine;

public class AlbumTruck : MonoBehaviour
{
	public UISprite bg;

	public UISprite truckicon;

	public int Grade;

	public UILabel gradelabel;

	public void setinfo(int grade)
	{
		Grade = grade;
		bg.color = Color.white;
		truckicon.enabled = true;
		truckicon.spriteName = grade.ToString();
		gradelabel.text = (grade + 1).ToString() + ". " + Singleton<TableDataManager>.Instance.GetLocalizeText(58 + grade);
	}
}
