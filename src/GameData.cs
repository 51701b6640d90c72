/// <summary>
/// The player's saved state: gold, mission level and the food-truck record.
/// </summary>
public class GameData
{
	public int MyGold;

	public int NowMissionLevel;

	public FoodTruckData MyFoodTruckData = new FoodTruckData();
}
