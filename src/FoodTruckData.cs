/// <summary>
/// Holds the player's best truck grade, which CarPortManager.AddFoodTruck raises.
/// </summary>
public class FoodTruckData
{
	public int m_MyFoodTruckGrade;
}
