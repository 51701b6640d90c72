using UnityEngine;

public class CarPortTruck : MonoBehaviour
{
	public Animator ani;

	public UISprite trucksprite;

	/// <summary>
	/// Truck sprites are named by grade.
	/// </summary>
	public void SetInfo(FoodTruckinfo info, bool active)
	{
		trucksprite.spriteName = info.grade.ToString();
		gameObject.SetActive(active);
	}
}
