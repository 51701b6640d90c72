/*
 * Album popup that fills one grid child per food truck table entry. Trucks above the player's
 * grade become black silhouettes labelled with a number and question marks, and the rest get full
 * info. The grid and scroll view are then repositioned.
 */
using UnityEngine;

public class TruckAlbumPop : BackClickPop
{
	public UIScrollView m_scrollView;

	public UIGrid m_grid;

	public UILabel titletxt;

	public void Init()
	{
		this.titletxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(128);
		this.GridSetting();
		this.m_grid.Reposition();
		this.m_scrollView.ResetPosition();
	}

	private void GridSetting()
	{
		for (int i = 0; i < Singleton<TableDataManager>.Instance.m_Foodtruck.Count; i++)
		{
			Transform child = this.m_grid.GetChild(i);
			// Grades are zero-based: with grade 3, entries 0–3 show and entry 4 becomes "5. ????
			// ". The grid needs at least one child per table entry.
			if (GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade < i)
			{
				child.GetComponentInChildren<AlbumTruck>().bg.color = Color.black;
				child.GetComponentInChildren<AlbumTruck>().truckicon.enabled = false;
				child.GetComponentInChildren<AlbumTruck>().Grade = i;
				child.GetComponentInChildren<AlbumTruck>().gradelabel.text = (i + 1).ToString() + ". ???? ";
			}
			else
			{
				child.GetComponentInChildren<AlbumTruck>().setinfo(i);
			}
		}
	}

	public override void BackButtonClick()
	{
		base.GetComponent<Parent_Pop>().MoveToBottom();
	}
}
