/// <summary>
/// Keeps the best truck grade: only a higher grade overwrites GameData and is saved under
/// "myfoodtruckgrade".
/// </summary>
public class CarPortManager : Singleton<CarPortManager>
{
	public bool m_mybesttruckclickchk;

	public void AddFoodTruck(int grade)
	{
		FoodTruckData truckData = GameManager.Instance.m_GameData.MyFoodTruckData;
		if (grade > truckData.m_MyFoodTruckGrade)
		{
			truckData.m_MyFoodTruckGrade = grade;
			SecurityPlayerPrefs.SetInt("myfoodtruckgrade", grade);
		}
	}
}
