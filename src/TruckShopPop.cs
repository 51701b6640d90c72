/*
 * Shop popup that cycles through five trucks with grades 9 to 13. Init opens on the grade after
 * the player's current one, clamped into that range. Left and right clicks wrap SelectedItemIndex
 * around the five slots and slide ItemRoot out, swap the truck while it is off screen, then slide
 * it back, hiding the buttons meanwhile. ShowTruck fills the sprite, name, price and stats and
 * picks covers from the owned grade. Buying deducts and saves gold, pushes a result popup, adds
 * the truck and logs the spend. If gold is short, a shortage popup opens instead.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TruckShopPop : BackClickPop
{
	/// <summary>
	/// Lowest shop grade; the carousel slot is the grade minus this value.
	/// </summary>
	private const int MIN_TRUCK_GRADE = 9;

	/// <summary>
	/// Number of carousel slots, so shop grades run from 9 to 13.
	/// </summary>
	private const int TRUCK_COUNT = 5;

	public UILabel titletxt;

	public UILabel TruckName;

	public UILabel TruckStatus;

	public UILabel TruckPrice;

	[SerializeField]
	private UISprite TruckSprite;

	[SerializeField]
	private GameObject TruckCover;

	[SerializeField]
	private GameObject BuyCover;


	[SerializeField]
	private GameObject ItemRoot;

	[SerializeField]
	private List<GameObject> HideButtons = new List<GameObject>();

	public int SelectedItemIndex;

	public int SelectedTruckIndex;

	public void Init()
	{
		// Reset on opening so the flag only reflects a purchase made during this visit.
		GameManager.Instance.m_randombestgrade = false;
		titletxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(210);
		// Owned grade 4 clamps to 9, grade 10 gives 11, and grade 13 or higher stays at 13.
		ShowTruck(Mathf.Clamp(GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade + 1, MIN_TRUCK_GRADE, MIN_TRUCK_GRADE + TRUCK_COUNT - 1));
	}

	private void ShowTruck(int truckIndex)
	{
		Debug.Log("Truck index : " + truckIndex);
		SelectedTruckIndex = truckIndex;
		SelectedItemIndex = truckIndex - MIN_TRUCK_GRADE;
		TruckSprite.spriteName = truckIndex.ToString();
		// A truck is unlocked when the grade just below it is owned or it is the first shop truck:
		// owning grade 10 shows truck 11 but blacks out truck 12.
		if (GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade >= (truckIndex - 1) || truckIndex == MIN_TRUCK_GRADE)
		{
			TruckSprite.color = Color.white;
			TruckCover.SetActive(false);
			// BuyCover hides only for unlocked trucks above the owned grade; owned or lower grades
			// keep it shown.
			if (SelectedTruckIndex > GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade)
			{
				BuyCover.SetActive(false);
			}
			else
			{
				BuyCover.SetActive(true);
			}
		}
		else
		{
			TruckSprite.color = Color.black;
			TruckCover.SetActive(true);
			BuyCover.SetActive(true);
		}
		// Show info.
		TruckName.text = Singleton<TableDataManager>.Instance.GetLocalizeText(58 + truckIndex);
		// "N0" prints the price with the current culture's group separators and no decimals.
		TruckPrice.text = Singleton<TableDataManager>.Instance.m_Foodtruck[SelectedTruckIndex].buyprice.ToString("N0");
		TruckStatus.text = GetTruckStatusInfo(truckIndex);
	}

	public string GetTruckStatusInfo(int targetTruck)
	{
		string targetTruckStatus =
			Singleton<TableDataManager>.Instance.GetLocalizeText(120) + ":"
			+ Singleton<TableDataManager>.Instance.m_Foodtruck[targetTruck].moveplus.ToString() + "\n"
			+ Singleton<TableDataManager>.Instance.GetLocalizeText(121) + ":"
			+ Singleton<TableDataManager>.Instance.m_Foodtruck[targetTruck].butterflyplus.ToString() + "\n"
			+ Singleton<TableDataManager>.Instance.GetLocalizeText(122) + ":"
			+ Singleton<TableDataManager>.Instance.m_Foodtruck[targetTruck].goldplus.ToString() + "\n"
			+ Singleton<TableDataManager>.Instance.GetLocalizeText(123) + ":"
			+ Singleton<TableDataManager>.Instance.m_Foodtruck[targetTruck].bonusplus.ToString();
		return targetTruckStatus;
	}

	public void OnClickLeftItem()
	{
		// Setting 5 before decrementing makes slot 0 wrap to 4; other slots simply drop by one.
		if (SelectedItemIndex == 0)
		{
			SelectedItemIndex = TRUCK_COUNT;
		}
		SelectedItemIndex--;
		SelectedItemIndex %= TRUCK_COUNT;
		SetButtonActive(false);
		MoveItem(450f, delegate
		{
			ShowTruck(SelectedItemIndex + MIN_TRUCK_GRADE);
		}, delegate
		{
			SetButtonActive(true);
		});
	}

	public void OnClickRightItem()
	{
		// From slot 4 the increment gives 5, and the modulo wraps it to 0.
		SelectedItemIndex++;
		SelectedItemIndex %= TRUCK_COUNT;
		SetButtonActive(false);
		MoveItem(-450f, delegate
		{
			ShowTruck(SelectedItemIndex + MIN_TRUCK_GRADE);
		}, delegate
		{
			SetButtonActive(true);
		});
	}

	private void SetButtonActive(bool value)
	{
		foreach (var item in HideButtons)
		{
			item.SetActive(value);
		}
	}

	/// <summary>
	/// Slides ItemRoot to the given x over 0.25 s and runs unShown. It then jumps ItemRoot to the
	/// mirrored x, pauses briefly, slides back to 0 over 0.25 s and runs complete. For example,
	/// -450 exits left and re-enters from the right.
	/// </summary>
	private void MoveItem(float to, TweenCallback unShown, TweenCallback complete)
	{
		var seq = DOTween.Sequence();
		seq.Append(ItemRoot.transform.DOLocalMoveX(to, 0.25f).SetEase(Ease.OutQuad));
		seq.AppendCallback(unShown);
		seq.AppendCallback(delegate
		{
			ItemRoot.transform.localPosition = new Vector3(-to, 0f, 0f);
		});
		seq.AppendInterval(0.01f);
		seq.Append(ItemRoot.transform.DOLocalMoveX(0f, 0.25f).SetEase(Ease.OutQuad));
		seq.AppendCallback(complete);
		seq.Play();
	}

	public void OnClickBuyItem()
	{
		// 보유금액이 같거나 크면 구매가능
		GameManager.Instance.m_randombestgrade = false;
		// Both checks must pass; a truck at or below the owned grade does nothing even with enough
		// gold, since the else branch only covers a shortage.
		if (GameManager.Instance.m_GameData.MyGold >= Singleton<TableDataManager>.Instance.m_Foodtruck[SelectedTruckIndex].buyprice && SelectedTruckIndex > GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade)
		{
			GameManager.Instance.m_GameData.MyGold -= Singleton<TableDataManager>.Instance.m_Foodtruck[SelectedTruckIndex].buyprice;
			SecurityPlayerPrefs.SetInt("MyGold",GameManager.Instance.m_GameData.MyGold);
			if (WorldMapUI.instance) {
				WorldMapUI.instance.GoldRefresh();
			}
			Popup_Manager.INSTANCE.Popup_Pop();
			// m_randomGrade carries the bought grade for popup 37 and AddFoodTruck; the purchase
			// condition already ensures it exceeds the owned grade.
			GameManager.Instance.m_randomGrade = SelectedTruckIndex;

			Popup_Manager.INSTANCE.popup_index = 37;
			Popup_Manager.INSTANCE.Popup_Push();
			if (GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade < GameManager.Instance.m_randomGrade)
			{
				GameManager.Instance.m_randombestgrade = true;
			}
			CarPortManager.Instance.AddFoodTruck(GameManager.Instance.m_randomGrade);
			// The stage index comes from MatchManager when it exists, otherwise from
			// StageItemManager's total stage count.
			if (MatchManager.Instance != null) {
				GoogleAnalytics_Manager.Instance.LogEvent_UseGold(MatchManager.Instance.m_StageIndex, "FoodTruck", Singleton<TableDataManager>.Instance.m_Foodtruck[SelectedTruckIndex].buyprice);
			} else {
				GoogleAnalytics_Manager.Instance.LogEvent_UseGold(StageItemManager.Instance.TotalnowStage, "FoodTruck", Singleton<TableDataManager>.Instance.m_Foodtruck[SelectedTruckIndex].buyprice);
			}
		}
		// 부족하면 부족 팝업 출력
		else if (GameManager.Instance.m_GameData.MyGold < Singleton<TableDataManager>.Instance.m_Foodtruck[SelectedTruckIndex].buyprice)
		{
			Popup_Manager.INSTANCE.popup_index=2;
			Popup_Manager.INSTANCE.Popup_Push();
		}
	}

	public override void BackButtonClick()
	{
		this.ExitClick();
	}

	public void ExitClick()
	{
		base.GetComponent<Parent_Pop>().ComeBackGame();
	}

	public void BuyResult(int packageindex)
	{
	}
}
