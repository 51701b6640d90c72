/*
 * Popup describing one food truck. Init clears earlier text and panels. It takes the grade from
 * the player's best truck when the carport flag is set, clearing that flag, and otherwise from the
 * album index. It then fills the title, truck and background. TruckinfoSetting builds one line per
 * positive bonus stat and shows the info panel whose index equals the line count minus one; a
 * truck with no bonuses shows a fallback label instead. Sharing sends a fixed text through
 * GeneralShare.
 */
using System.Collections.Generic;
using UnityEngine;

public class TruckInfoPop : BackClickPop
{
	public List<GameObject> infolist = new List<GameObject>();

	public UILabel titletxt;

	public UILabel sharetxt;

	public UILabel oktxt;

	public CarPortTruck MyTruck;

	public List<string> infotxtlist;

	public int truckGrade;

	public GameObject okbtn;

	public UILabel firsttrucklabel;

	public UISprite truckbg;

	public void Init()
	{
		MyTruck.ani.SetBool("STOP_CHK",true);
		// TruckinfoSetting only appends, so clearing here keeps lines from an earlier opening from
		// piling up.
		for (int i = this.infotxtlist.Count - 1; i >= 0; i--)
		{
			this.infotxtlist.RemoveAt(i);
		}
		for (int j = 0; j < this.infolist.Count; j++)
		{
			this.infolist[j].gameObject.SetActive(false);
		}
		this.TruckBGSetting();
		this.firsttrucklabel.gameObject.SetActive(false);
		this.sharetxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(125);
		if (CarPortManager.Instance.m_mybesttruckclickchk)
		{
			this.truckGrade = GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade;
		}
		else
		{
			this.truckGrade = GameManager.Instance.m_FoodTruckAlbumIndex;
		}
		CarPortManager.Instance.m_mybesttruckclickchk = false;
		this.sharetxt.gameObject.SetActive(true);
		// Truck names start at localized entry 58, so grade 2 shows "3. " plus entry 60.
		this.titletxt.text = (this.truckGrade + 1).ToString() + ". " + Singleton<TableDataManager>.Instance.GetLocalizeText(58 + this.truckGrade);
		this.oktxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(10);
		FoodTruckinfo truckdata = Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade];
		this.MyTruck.SetInfo(truckdata,true);
		this.TruckinfoSetting();
	}

	public void TruckinfoSetting()
	{
		// num ends as the line count minus one: two positive stats give num 1, selecting
		// infolist[1], whose truckinfotxt must hold at least two labels.
		int num = -1;
		if (Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].moveplus > 0)
		{
			this.infotxtlist.Add(Singleton<TableDataManager>.Instance.GetLocalizeText(120) + Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].moveplus.ToString());
			num++;
		}
		if (Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].butterflyplus > 0)
		{
			this.infotxtlist.Add(Singleton<TableDataManager>.Instance.GetLocalizeText(121) + Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].butterflyplus.ToString());
			num++;
		}
		if (Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].goldplus > 0)
		{
			this.infotxtlist.Add(Singleton<TableDataManager>.Instance.GetLocalizeText(122) + Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].goldplus.ToString());
			num++;
		}
		if (Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].bonusplus > 0)
		{
			this.infotxtlist.Add(Singleton<TableDataManager>.Instance.GetLocalizeText(123) + Singleton<TableDataManager>.Instance.m_Foodtruck[this.truckGrade].bonusplus.ToString());
			num++;
		}
		if (num >= 0)
		{
			this.infolist[num].SetActive(true);
			for (int i = 0; i < this.infotxtlist.Count; i++)
			{
				this.infolist[num].GetComponent<truckinfotxt>().infotxt[i].text = this.infotxtlist[i];
			}
		}
		if (this.infotxtlist.Count == 0)
		{
			this.firsttrucklabel.gameObject.SetActive(true);
			this.firsttrucklabel.text = Singleton<TableDataManager>.Instance.GetLocalizeText(180);
		}
	}

	public void TruckBGSetting()
	{
		// CurrentPart is zero-based, so part 0 uses sprite Theme1.
		truckbg.spriteName = "Theme" + (StageItemManager.Instance.CurrentPart + 1);
	}

	public void buttonclick()
	{
		OnShareButton();
	}

	public void OnShareButton()
	{
		GeneralShare generalShare = new GeneralShare();
		generalShare.shareText("MyGameApp", "Message");
	}

	public override void BackButtonClick()
	{
		base.GetComponent<Child_Pop>().MoveToTop();
	}
}
