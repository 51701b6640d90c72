/// <summary>
/// Popup that fills its title, price, info and button labels from localized text entries; both the
/// buy and back handlers just call MoveToTop on the attached Child_Pop component.
/// </summary>
public class SuperSale : BackClickPop
{
	public UILabel title;
	public UILabel beforeprice;
	public UILabel saleprice;
	public UILabel goldlabel;

	public UILabel info;

	public UILabel Button;

	public void Init()
	{
		title.text = Singleton<TableDataManager>.Instance.GetLocalizeText(15);
		saleprice.text = Singleton<TableDataManager>.Instance.GetLocalizeText(133);
		beforeprice.text = Singleton<TableDataManager>.Instance.GetLocalizeText(134);
		info.text = Singleton<TableDataManager>.Instance.GetLocalizeText(17);
		Button.text = Singleton<TableDataManager>.Instance.GetLocalizeText(146);
	}

	public void buybuttonclick()
	{
		base.GetComponent<Child_Pop>().MoveToTop();
	}

	public override void BackButtonClick()
	{
		base.GetComponent<Child_Pop>().MoveToTop();
	}
}
