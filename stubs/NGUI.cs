// Stand-in for NGUI (global namespace, as NGUI has it): widgets keep their colour, text and sprite
// name; UIGrid lays its children out in one row; UITweener and its TweenScale and TweenAlpha play
// their values over the engine stand-in's stepped time. Nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public Transform GetChild(int index)
	{
		return transform.GetChild(index);
	}

	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0f, 0f);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	private float m_Factor;

	public void ResetToBeginning()
	{
		m_Factor = 0f;
		OnUpdate(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	private void Update()
	{
		m_Factor = Math.Min(1f, m_Factor + Time.deltaTime / duration);
		OnUpdate(m_Factor);
		if (m_Factor >= 1f)
		{
			enabled = false;
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		widget.color.a = from + (to - from) * factor;
	}
}
