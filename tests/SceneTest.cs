/*
 * Base class for every test: its constructor resets the static engine loop and PlayerPrefs, and
 * its helpers build and wire objects, drive Popup_Manager, step time, reach private fields and
 * capture console output. Tests share static state (the engine loop, singletons and the global
 * console), which is why parallel test runs are disabled for the assembly.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene at time 0 with no saved prefs, builds its objects as a scene
/// would hold them and plays frames of 0.05 s.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
	}

	protected static void Run(float seconds)
	{
		// The frame count is rounded: Run(0.85f) gives 17 frames and Run(0.35f) gives 7 even if
		// the float division lands at 6.9999, while Run(0.02f) gives none.
		for (int i = 0; i < Math.Round(seconds / 0.05f); i++)
		{
			EngineLoop.Step(0.05f);
		}
	}

	protected static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject obj = new GameObject(name);
		// A null parent leaves the object at the scene root.
		obj.transform.parent = parent;
		return obj.AddComponent<T>();
	}

	protected static GameObject Popup(string name)
	{
		GameObject popup = new GameObject(name);
		// Popups start inactive so that Push's activation is what IsOpen detects.
		popup.SetActive(false);
		return popup;
	}

	protected static void SetupPopups(GameObject popup, int index)
	{
		// Each call adds a new manager with 40 inactive placeholder slots, so index must be below
		// 40.
		Popup_Manager manager = Add<Popup_Manager>("Popup_Manager");
		for (int i = 0; i < 40; i++)
		{
			manager.popup_list.Add(Popup("popup" + i));
		}
		manager.popup_list[index] = popup;
	}

	protected static void Push(int index)
	{
		Popup_Manager.INSTANCE.popup_index = index;
		Popup_Manager.INSTANCE.Popup_Push();
	}

	protected static bool IsOpen(int index)
	{
		return Popup_Manager.INSTANCE.popup_list[index].activeSelf;
	}

	private static FieldInfo Field(object target, string field)
	{
		// Only non-public instance fields declared on the runtime type are found, not base-class
		// private ones; an unknown name returns null and the callers then throw a
		// NullReferenceException.
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	protected static void Serialize(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	protected static T Serialized<T>(object target, string field)
	{
		return (T)Field(target, field).GetValue(target);
	}

	protected static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			// The console is restored in finally, even if the action throws.
			Console.SetOut(console);
		}
		return log.ToString();
	}

	protected static void AssertAt(Vector3 expected, Vector3 actual)
	{
		// Each axis is compared to 3 decimal places.
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}
}
