/*
 * Shows only the sprite at the given index, hides the rest, then returns this object to the
 * ObjectPool two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Text_Ani : MonoBehaviour {

	public UISprite sel_spr;

	public List<UISprite> text_spr = new List<UISprite>();

	void Start () {
	
	}


	public void SetTextAni(int index)
	{
		for (int i = 0; i < text_spr.Count; i++) 
		{
			text_spr[i].gameObject.SetActive(false);		
		}

		// An out-of-range index leaves every sprite hidden but still schedules the return.
		if(index>=0 && index < text_spr.Count)
		{
			sel_spr = text_spr[index];
			text_spr[index].gameObject.SetActive(true);
		}
		
		Invoke ("Restore", 2.0f);
	}

	public void Restore()
	{
		ObjectPool.Instance.Restore( gameObject);
	}

}
