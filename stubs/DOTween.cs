// Stand-in for DOTween (DG.Tweening): tweens and sequences that move their values over the engine
// stand-in's stepped time, driven from the Update of one hidden component, with the eases the
// scripts name. A tween takes its start value when it first runs, as DOTween does, and DOKill stops
// the tweens of a target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		OutQuad,
		OutQuart,
		InQuart
	}

	public class Tween
	{
		internal object m_Target;
		internal float m_Duration;
		internal Ease m_Ease = Ease.OutQuad;
		private double m_Elapsed;
		private bool m_Complete;
		private TweenCallback m_OnComplete;

		internal Tween()
		{
			DOTweenComponent.Tweens.Add(this);
		}

		public Tween SetEase(Ease ease)
		{
			m_Ease = ease;
			return this;
		}

		public Tween OnComplete(TweenCallback action)
		{
			m_OnComplete = action;
			return this;
		}

		internal bool Step(float deltaTime)
		{
			m_Elapsed += deltaTime;
			return Goto((float)m_Elapsed);
		}

		internal bool Goto(float time)
		{
			if (m_Complete)
			{
				return true;
			}
			Apply(Math.Min(time, m_Duration));
			if (time < m_Duration)
			{
				return false;
			}
			m_Complete = true;
			if (m_OnComplete != null)
			{
				m_OnComplete();
			}
			return true;
		}

		internal virtual void Apply(float time)
		{
		}
	}

	public class Tweener : Tween
	{
		private readonly Func<Action<float>> m_Startup;
		private Action<float> m_Setter;

		internal Tweener(object target, float duration, Func<Action<float>> startup)
		{
			m_Target = target;
			m_Duration = duration;
			m_Startup = startup;
		}

		internal override void Apply(float time)
		{
			if (m_Setter == null)
			{
				m_Setter = m_Startup();
			}
			float t = m_Duration > 0f ? time / m_Duration : 1f;
			switch (m_Ease)
			{
				case Ease.OutQuad: t = 1f - (1f - t) * (1f - t); break;
				case Ease.OutQuart: t = 1f - (float)Math.Pow(1f - t, 4); break;
				case Ease.InQuart: t = (float)Math.Pow(t, 4); break;
			}
			m_Setter(t);
		}
	}

	public class Sequence : Tween
	{
		private readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

		public Sequence Append(Tween tween)
		{
			DOTweenComponent.Tweens.Remove(tween);
			m_Items.Add(new KeyValuePair<float, Tween>(m_Duration, tween));
			m_Duration += tween.m_Duration;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			return Append(new Tween().OnComplete(callback));
		}

		public Sequence AppendInterval(float interval)
		{
			m_Duration += interval;
			return this;
		}

		public Sequence Play()
		{
			return this;
		}

		internal override void Apply(float time)
		{
			foreach (KeyValuePair<float, Tween> item in m_Items.Where(i => i.Key <= time))
			{
				item.Value.Goto(time - item.Key);
			}
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence()
		{
			return new Sequence();
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// snapping is ignored here and in DOLocalMoveX; in DOTween, true rounds the tweened values
		/// to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.position;
				return t => target.position = from + (endValue - from) * t;
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				Vector3 to = new Vector3(endValue, endValue, endValue);
				return t => target.localScale = from + (to - from) * t;
			});
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.localPosition.x;
				return t =>
				{
					Vector3 position = target.localPosition;
					position.x = from + (endValue - from) * t;
					target.localPosition = position;
				};
			});
		}

		public static int DOKill(this Component target)
		{
			return DOTweenComponent.Tweens.RemoveAll(t => t.m_Target == target);
		}
	}

	internal class DOTweenComponent : MonoBehaviour
	{
		private static DOTweenComponent s_Instance;
		private readonly List<Tween> m_Tweens = new List<Tween>();

		internal static List<Tween> Tweens
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
				}
				return s_Instance.m_Tweens;
			}
		}

		private void Update()
		{
			foreach (Tween tween in m_Tweens.ToList())
			{
				if (tween.Step(Time.deltaTime))
				{
					m_Tweens.Remove(tween);
				}
			}
		}
	}
}
