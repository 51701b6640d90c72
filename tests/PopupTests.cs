/*
 * Tests popups opened through Popup_Manager. Each test builds a popup object with its component
 * and child widgets, installs it at slot 5 of a fresh manager, opens it with Push and checks
 * labels, sprites, saved prefs and which other slots got opened. Private fields are filled through
 * reflection and console output is captured to check share and analytics lines. Shared singletons
 * such as GameManager, its game data and StageItemManager are set before each Push, so the popup
 * reads them when it opens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PopupTests : SceneTest
{
	/// <summary>
	/// Slot 5 holds the popup under test; the other slots asserted (2, 18, 26, 27, 37) are
	/// placeholders from SetupPopups whose activation shows what the popup opened next.
	/// </summary>
	private const int PopupIndex = 5;

	/// <summary>
	/// Reads through GameManager on every use, so it always reaches the data of the current
	/// instance.
	/// </summary>
	private static GameData Data { get { return GameManager.Instance.m_GameData; } }

	private static UILabel Label(GameObject popup)
	{
		return Add<UILabel>("label", popup.transform);
	}

	private static CarPortTruck Truck(GameObject popup)
	{
		// The Animator and the sprite sit on the truck object itself, so the popup can drive the
		// truck and set its sprite name.
		CarPortTruck truck = Add<CarPortTruck>("truck", popup.transform);
		truck.ani = truck.gameObject.AddComponent<Animator>();
		truck.trucksprite = truck.gameObject.AddComponent<UISprite>();
		return truck;
	}

	private static StageClearPop StageClear()
	{
		GameObject popup = Popup("stageclear");
		StageClearPop clear = popup.AddComponent<StageClearPop>();
		clear.truck = Truck(popup);
		clear.cleartxt = new GameObject("cleartxt");
		// The clear text starts hidden so that its later showing and hiding can both be observed.
		clear.cleartxt.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			clear.effectstar.Add(Add<ParticleSystem>("star" + i, popup.transform));
		}
		SetupPopups(popup, PopupIndex);
		return clear;
	}

	[Fact]
	public void StageClearPop_DrivesTheTruckThroughWithTextSoundsAndStarsThenPushes18()
	{
		StageClearPop clear = StageClear();
		// The grade is set before Push because the popup reads it while opening; grade 4 must give
		// sprite "4".
		Data.MyFoodTruckData.m_MyFoodTruckGrade = 4;
		Push(PopupIndex);

		Assert.Equal("4", clear.truck.trucksprite.spriteName);
		// The truck starts at x 450, reaches 0 by 0.5 s and has left to -450 by 2 s.
		Assert.Equal(450f, clear.truck.transform.localPosition.x);
		Run(0.5f);
		Assert.Equal(0f, clear.truck.transform.localPosition.x, 3);
		Assert.True(clear.cleartxt.activeSelf);
		AudioSource[] sounds = SoundManager.Instance.GetComponents<AudioSource>();
		// Sounds are checked in order on SoundManager's AudioSources: the clear sound first, then
		// the hiscore sound, both still playing.
		Assert.Equal(new[] { "clear", "hiscore" }, sounds.Select(s => s.clip.name));
		Assert.All(sounds, s => Assert.True(s.isPlaying));
		// At 0.5 s only the first star is active; by 1 s all three are playing.
		Assert.Equal(new[] { true, false, false }, clear.effectstar.Select(s => s.gameObject.activeSelf));
		Run(0.5f);
		Assert.All(clear.effectstar, s => Assert.True(s.isPlaying));
		// Popup 18 opens only when the truck has left at 2 s, in the same step that closes slot 5.
		Assert.False(IsOpen(18));
		Run(1f);
		Assert.Equal(-450f, clear.truck.transform.localPosition.x, 3);
		Assert.False(clear.cleartxt.activeSelf);
		Assert.False(IsOpen(PopupIndex));
		Assert.True(IsOpen(18));
	}

	[Fact]
	public void StageClearPop_SpecialMissionRaisesAndSavesTheLevelAndPushes26Below5Else27()
	{
		StageClear();
		// Pairs of mission level and expected popup: level 3 is saved as 4 and opens 26, level 4
		// is saved as 5 and opens 27.
		foreach (int[] levelAndPopup in new[] { new[] { 3, 26 }, new[] { 4, 27 } })
		{
			// Both flags are set again on each pass, because a finished special mission clears
			// them, as asserted below.
			GameManager.Instance.m_specialmissionchk = true;
			GameManager.Instance.m_specialmissionstart = true;
			Data.NowMissionLevel = levelAndPopup[0];
			Push(PopupIndex);
			Run(2f);

			Assert.Equal(levelAndPopup[0] + 1, PlayerPrefs.GetInt("nowmissionlevel"));
			Assert.True(IsOpen(levelAndPopup[1]));
			Assert.False(IsOpen(18));
			Assert.False(GameManager.Instance.m_specialmissionchk || GameManager.Instance.m_specialmissionstart);
			// Popping closes the result popup so the next pass starts with it shut.
			Popup_Manager.INSTANCE.Popup_Pop();
		}
	}

	[Fact]
	public void SuperSale_ShowsItsTextsAndBuyOrBackClosesIt()
	{
		GameObject popup = Popup("supersale");
		SuperSale sale = popup.AddComponent<SuperSale>();
		popup.AddComponent<Child_Pop>();
		sale.title = Label(popup);
		sale.beforeprice = Label(popup);
		sale.saleprice = Label(popup);
		sale.goldlabel = Label(popup);
		sale.info = Label(popup);
		sale.Button = Label(popup);
		SetupPopups(popup, PopupIndex);
		Push(PopupIndex);

		Assert.Equal("SUPER SALE", sale.title.text);
		Assert.Equal("$0.99", sale.saleprice.text);
		Assert.Equal("$4.99", sale.beforeprice.text);
		Assert.Equal("Gold and boosters at a special price, today only!", sale.info.text);
		Assert.Equal("Buy", sale.Button.text);
		// Buy and back both close the popup, so it is pushed again before back is tested.
		sale.buybuttonclick();
		Assert.False(popup.activeSelf);
		Push(PopupIndex);
		sale.BackButtonClick();
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void TruckAlbumPop_ShowsOwnedTrucksAndLocksTheHigherOnes()
	{
		GameObject popup = Popup("album");
		TruckAlbumPop album = popup.AddComponent<TruckAlbumPop>();
		popup.AddComponent<Parent_Pop>();
		album.titletxt = Label(popup);
		album.m_scrollView = Add<UIScrollView>("scroll", popup.transform);
		album.m_grid = Add<UIGrid>("grid", album.m_scrollView.transform);
		List<AlbumTruck> entries = new List<AlbumTruck>();
		// Fourteen entries cover grades 0 to 13; entries[13].Grade is expected to be 13.
		for (int i = 0; i < 14; i++)
		{
			AlbumTruck entry = Add<AlbumTruck>("entry" + i, album.m_grid.transform);
			entry.bg = entry.gameObject.AddComponent<UISprite>();
			entry.truckicon = Add<UISprite>("icon", entry.transform);
			// Icons start disabled so the album's enabling of owned trucks can be seen.
			entry.truckicon.enabled = false;
			entry.gradelabel = Label(entry.gameObject);
			entries.Add(entry);
		}
		SetupPopups(popup, PopupIndex);
		Data.MyFoodTruckData.m_MyFoodTruckGrade = 2;
		Push(PopupIndex);

		Assert.Equal("Truck Album", album.titletxt.text);
		// The label number is index + 1 and the sprite name is the index: entry 2 shows "3. ..."
		// with sprite "2".
		Assert.Equal("3. Taco Wagon", entries[2].gradelabel.text);
		Assert.Equal("2", entries[2].truckicon.spriteName);
		Assert.True(entries[2].truckicon.enabled);
		// Entry 3 is one above owned grade 2, so it shows the locked name with a trailing space, a
		// black background (red 0) and no icon.
		Assert.Equal("4. ???? ", entries[3].gradelabel.text);
		Assert.Equal(0f, entries[3].bg.color.r);
		Assert.False(entries[3].truckicon.enabled);
		Assert.Equal(13, entries[13].Grade);
		album.BackButtonClick();
		Assert.False(popup.activeSelf);

		// The same entries are reused; pushing again with grade 3 unlocks entry 3, so the album
		// refreshes each time it opens.
		Data.MyFoodTruckData.m_MyFoodTruckGrade = 3;
		Push(PopupIndex);
		Assert.Equal("4. Waffle Van", entries[3].gradelabel.text);
		Assert.Equal(1f, entries[3].bg.color.r);
		Assert.True(entries[3].truckicon.enabled);
	}

	private static TruckInfoPop TruckInfo()
	{
		GameObject popup = Popup("truckinfo");
		TruckInfoPop info = popup.AddComponent<TruckInfoPop>();
		popup.AddComponent<Child_Pop>();
		info.titletxt = Label(popup);
		info.sharetxt = Label(popup);
		info.oktxt = Label(popup);
		info.firsttrucklabel = Label(popup);
		info.truckbg = Add<UISprite>("bg", popup.transform);
		info.MyTruck = Truck(popup);
		info.infotxtlist = new List<string>();
		// Layouts with 1 to 4 lines are added in that order, so infolist[2] is the three-line
		// layout.
		for (int lines = 1; lines <= 4; lines++)
		{
			truckinfotxt layout = Add<truckinfotxt>("layout" + lines, popup.transform);
			for (int i = 0; i < lines; i++)
			{
				layout.infotxt.Add(Label(layout.gameObject));
			}
			info.infolist.Add(layout.gameObject);
		}
		SetupPopups(popup, PopupIndex);
		return info;
	}

	private static string[] Lines(TruckInfoPop info, int layout)
	{
		return info.infolist[layout].GetComponent<truckinfotxt>().infotxt.Select(l => l.text).ToArray();
	}

	[Fact]
	public void TruckInfoPop_ShowsTheAlbumTruckWithItsBonusLinesAndSharesIt()
	{
		TruckInfoPop info = TruckInfo();
		GameManager.Instance.m_FoodTruckAlbumIndex = 3;
		// Album index 3 must give title "4. ..." and sprite "3", and part 1 must give background
		// "Theme2".
		StageItemManager.Instance.CurrentPart = 1;
		Push(PopupIndex);

		Assert.Equal("4. Waffle Van", info.titletxt.text);
		Assert.Equal("3", info.MyTruck.trucksprite.spriteName);
		Assert.Equal("Theme2", info.truckbg.spriteName);
		Assert.Equal("Share", info.sharetxt.text);
		// Three bonus lines switch on only the three-line layout and keep the first-truck label
		// hidden.
		Assert.Equal(new[] { false, false, true, false }, info.infolist.Select(l => l.activeSelf));
		Assert.Equal(new[] { "Moves +1", "Butterflies +1", "Gold +5" }, Lines(info, 2));
		Assert.False(info.firsttrucklabel.gameObject.activeSelf);
		// The share click writes a line to the console, which Log captures for the check.
		Assert.Contains("Share sheet: MyGameApp: Message", Log(info.buttonclick));
		info.BackButtonClick();
		Assert.False(info.gameObject.activeSelf);
	}

	[Fact]
	public void TruckInfoPop_ClearsTheLastLinesAndABestTruckClickShowsTheOwnedTruckWithText180()
	{
		TruckInfoPop info = TruckInfo();
		GameManager.Instance.m_FoodTruckAlbumIndex = 5;
		Push(PopupIndex);
		Assert.Equal("6. Burger Truck", info.titletxt.text);
		Assert.Equal(new[] { "Moves +2", "Butterflies +2", "Gold +5" }, Lines(info, 2));
		info.BackButtonClick();

		// The best-truck flag makes the popup show the owned truck instead of album index 5 and
		// reset the flag; it then shows no bonus lines, hides every layout and shows the
		// first-truck text.
		CarPortManager.Instance.m_mybesttruckclickchk = true;
		Push(PopupIndex);
		Assert.Equal("1. Hot Dog Cart", info.titletxt.text);
		Assert.False(CarPortManager.Instance.m_mybesttruckclickchk);
		Assert.Empty(info.infotxtlist);
		Assert.DoesNotContain(info.infolist, l => l.activeSelf);
		Assert.True(info.firsttrucklabel.gameObject.activeSelf);
		Assert.Equal("Your first truck. Buy a better one to get bonuses!", info.firsttrucklabel.text);
	}

	private static TruckShopPop TruckShop(int ownedGrade, int gold)
	{
		GameObject popup = Popup("truckshop");
		TruckShopPop shop = popup.AddComponent<TruckShopPop>();
		popup.AddComponent<Parent_Pop>();
		shop.titletxt = Label(popup);
		shop.TruckName = Label(popup);
		shop.TruckStatus = Label(popup);
		shop.TruckPrice = Label(popup);
		// TruckShopPop keeps these parts in private fields, so they are set by reflection; the two
		// hide buttons stand for the left and right arrows.
		Serialize(shop, "TruckSprite", Add<UISprite>("truck", popup.transform));
		Serialize(shop, "TruckCover", new GameObject("truckcover"));
		Serialize(shop, "BuyCover", new GameObject("buycover"));
		Serialize(shop, "ItemRoot", new GameObject("item"));
		Serialize(shop, "HideButtons", new List<GameObject> { new GameObject("left"), new GameObject("right") });
		SetupPopups(popup, PopupIndex);
		// Grade and gold are set before Push so the shop's setup on opening uses them.
		Data.MyFoodTruckData.m_MyFoodTruckGrade = ownedGrade;
		Data.MyGold = gold;
		Push(PopupIndex);
		return shop;
	}

	private static bool Shown(TruckShopPop shop, string cover)
	{
		return Serialized<GameObject>(shop, cover).activeSelf;
	}

	[Fact]
	public void TruckShopPop_ShowsTheNextGradeAndBuysIt()
	{
		// A world map with a gold label lets the test see the label refresh after buying; stage 42
		// must appear in the analytics line.
		WorldMapUI worldMap = Add<WorldMapUI>("worldmap");
		worldMap.goldlabel = Add<UILabel>("gold", worldMap.transform);
		StageItemManager.Instance.TotalnowStage = 42;
		TruckShopPop shop = TruckShop(8, 35000);

		Assert.Equal("Truck Shop", shop.titletxt.text);
		// Owned grade 8 selects grade 9, priced 30000; ToString("N0") keeps the check independent
		// of the culture's group separator.
		Assert.Equal(9, shop.SelectedTruckIndex);
		Assert.Equal("Donut Express", shop.TruckName.text);
		Assert.Equal(30000.ToString("N0"), shop.TruckPrice.text);
		Assert.Equal("Moves +:3\nButterflies +:3\nGold +:15\nBonus +:2", shop.TruckStatus.text);
		Assert.False(Shown(shop, "TruckCover") || Shown(shop, "BuyCover"));
		string log = Log(shop.OnClickBuyItem);

		// 35000 - 30000 = 5000, expected in memory, in prefs and on the world map label.
		Assert.Equal(5000, Data.MyGold);
		Assert.Equal(5000, PlayerPrefs.GetInt("MyGold"));
		Assert.Equal(5000.ToString("N0"), worldMap.goldlabel.text);
		// Buying closes the shop, opens 37, sets m_randombestgrade and saves grade 9.
		Assert.False(IsOpen(PopupIndex));
		Assert.True(IsOpen(37));
		Assert.True(GameManager.Instance.m_randombestgrade);
		Assert.Equal(9, Data.MyFoodTruckData.m_MyFoodTruckGrade);
		Assert.Equal(9, PlayerPrefs.GetInt("myfoodtruckgrade"));
		Assert.Contains("Analytics UseGold: stage 42, FoodTruck, 30000", log);

		Push(PopupIndex);
		shop.ExitClick();
		Assert.False(IsOpen(PopupIndex));
	}

	[Fact]
	public void TruckShopPop_ClampsItsFirstTruckToTheShopAndWrapsLeftAndRight()
	{
		TruckShopPop shop = TruckShop(4, 0);
		GameObject item = Serialized<GameObject>(shop, "ItemRoot");
		List<GameObject> arrows = Serialized<List<GameObject>>(shop, "HideButtons");
		// Owned grade 4 would make the next grade 5, but the selection is expected at 9, the first
		// truck this shop shows.
		Assert.Equal(9, shop.SelectedTruckIndex);

		// Left from 9 wraps to 13; the slide takes about 0.6 s: arrows hidden at 0.1 s, item
		// mid-slide at 0.35 s, settled at 0 with arrows back at 0.6 s.
		shop.OnClickLeftItem();
		Run(0.1f);
		Assert.DoesNotContain(arrows, a => a.activeSelf);
		Run(0.25f);
		Assert.InRange(item.transform.localPosition.x, -449f, -1f);
		Run(0.25f);
		Assert.Equal(13, shop.SelectedTruckIndex);
		Assert.Equal(0f, item.transform.localPosition.x, 3);
		Assert.All(arrows, a => Assert.True(a.activeSelf));
		// The truck cover shows for grade 13 while only grade 4 is owned.
		Assert.True(Shown(shop, "TruckCover"));
		shop.OnClickRightItem();
		Run(0.6f);
		Assert.Equal(9, shop.SelectedTruckIndex);

		// Owned 11 selects 12, owned 13 stays at 13 with nothing higher; Init is called directly
		// to redo the choice without reopening.
		foreach (int[] ownedAndShown in new[] { new[] { 11, 12 }, new[] { 13, 13 } })
		{
			Data.MyFoodTruckData.m_MyFoodTruckGrade = ownedAndShown[0];
			shop.Init();
			Assert.Equal(ownedAndShown[1], shop.SelectedTruckIndex);
		}
		// The buy cover shows once the selected truck, 13, is already owned.
		Assert.True(Shown(shop, "BuyCover"));
	}

	[Fact]
	public void TruckShopPop_TooLittleGoldPushes2AndAnOwnedGradeBuysNothing()
	{
		TruckShopPop shop = TruckShop(8, 100);
		// 100 gold is below the 30000 price of grade 9, so popup 2 opens and nothing is spent.
		shop.OnClickBuyItem();
		Assert.True(IsOpen(2));
		Assert.Equal(100, Data.MyGold);
		Popup_Manager.INSTANCE.Popup_Pop();

		// With grade 13 owned and selected, buying must open nothing, keep the shop open and leave
		// the gold unchanged.
		Data.MyFoodTruckData.m_MyFoodTruckGrade = 13;
		Data.MyGold = 1000000;
		shop.Init();
		shop.OnClickBuyItem();
		Assert.False(IsOpen(2) || IsOpen(37));
		Assert.True(IsOpen(PopupIndex));
		Assert.Equal(1000000, Data.MyGold);
	}
}
