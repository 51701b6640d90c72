/// <summary>
/// One food-truck table row: a grade, five bonuses and a buy price, all ints.
/// </summary>
public class FoodTruckinfo
{
	public int grade;

	public int moveplus;

	public int scoreplus;

	public int butterflyplus;

	public int goldplus;

	public int bonusplus;

	public int buyprice;
}
