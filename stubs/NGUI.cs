// Stand-in for the NGUI kit: not the real one; only the widgets and helpers the game calls, with
// their click and change rules. A click is the message OnClick, as NGUI's camera sends it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;

	void OnClick()
	{
		if (!enabled || !isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool _value;

	/// <summary>
	/// A new value fires onChange with current set to this toggle.
	/// </summary>
	public bool value
	{
		get { return _value; }
		set
		{
			if (_value == value) return;
			_value = value;
			UIToggle last = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = last;
		}
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}

public class UIScrollBar : MonoBehaviour
{
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float _value;

	/// <summary>
	/// Clamped to 0..1 and snapped to numberOfSteps when there are more than one.
	/// </summary>
	public float value
	{
		get { return _value; }
		set
		{
			float v = Math.Clamp(value, 0, 1);
			if (numberOfSteps > 1) v = MathF.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == _value) return;
			_value = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 5;
	public float cellWidth = 1.2f;
	public float cellHeight = 1.2f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(i % maxPerLine * cellWidth, -(i++ / maxPerLine) * cellHeight, 0);
	}
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	public EventDelegate(Callback call) { callback = call; }
	public static void Add(List<EventDelegate> list, EventDelegate ev) { list.Add(ev); }
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate ev in list.ToArray()) ev.callback(); }
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, parent.transform);
		go.layer = parent.layer;
		return go;
	}

	public static void PlaySound(AudioClip clip) { }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform t in go.transform) SetLayer(t.gameObject, layer);
	}
}

/// <summary>
/// Reads Resources/Localization.txt beside the program: a KEY,English line, then key,text lines.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		texts = texts ?? File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"))
			.Skip(1).Select(l => l.Split(',', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
