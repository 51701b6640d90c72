using UnityEngine;

public class ObjectPool : Singleton<ObjectPool>
{
	/// <summary>
	/// Hides the object and keeps it under the pool for reuse.
	/// </summary>
	public void Restore(GameObject obj)
	{
		obj.SetActive(false);
		obj.transform.parent = transform;
	}
}
