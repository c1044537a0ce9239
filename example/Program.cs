// The host's part: what Unity's player would do. Registers the scenes, loads the first one, then
// runs a frame after each command read from stdin.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Seconds per frame for every frame the host runs; Wait advances in these steps, so "wait 1"
	/// runs 20 frames and "key" runs one.
	/// </summary>
	public const float Step = 0.05f;

	public static void Start(bool vr)
	{
		Scenes.Register(vr);
		// LoadLevel only queues the scene: the first Frame builds it at its end, and the second
		// runs Start and Update on the new objects.
		Application.LoadLevel(vr ? "MainMenuVR" : "MainMenu");
		Engine.Frame(Step);
		Engine.Frame(Step);
	}

	/// <summary>
	/// One command: click, set, key, hold, wait, look, move, show or quit.
	/// </summary>
	public static void Run(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		// These four commands take an object path as their second word and stop with a message
		// when nothing active is there; a missing word or a bad number throws, and Main prints the
		// exception.
		bool path = new[] { "click", "set", "look", "move" }.Contains(word[0]);
		GameObject target = path ? Find(word[1]) : null;
		if (path && target == null)
		{
			Console.WriteLine("No active object at " + word[1]);
			return;
		}
		switch (word[0])
		{
			case "click":
				// Unity UI buttons fire their listeners directly; anything else gets an OnClick
				// message, which does nothing when no component has that method.
				if (target.GetComponent<Button>()) target.GetComponent<Button>().onClick.Invoke();
				else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "set": target.GetComponent<UIScrollBar>().value = Number(word[2]); break;
			// These cases return because Hold and Wait have already run their frames.
			case "key": Hold(word[1], Step); return;
			case "hold": Hold(word[1], Number(word[2])); return;
			case "wait": Wait(Number(word[1])); return;
			// Turns the pointer's camera towards the target so the pointer's ray can land on it.
			case "look": VRcontrollerScript.instance.cameraTransform.LookAt(target.transform.position); break;
			case "move": target.transform.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4])); break;
			case "show": Console.Write(Show()); return;
			case "quit": Application.Quit(); return;
			default: Console.WriteLine("Unknown command: " + word[0]); return;
		}
		// One frame so a click, a set value or a move takes effect, and a queued scene loads,
		// before the next command.
		Engine.Frame(Step);
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Hold(string name, float seconds)
	{
		// Added before the frames so the first one sees a new press, and removed after them so
		// later frames see it released.
		Engine.held.Add(name);
		Wait(seconds);
		Engine.held.Remove(name);
	}

	static void Wait(float seconds)
	{
		// The 0.001 margin absorbs float drift in t: for 0.1 seconds, frames run at t 0 and 0.05,
		// then t near 0.1 stops the loop instead of risking a third frame; quitting ends the wait
		// early.
		for (float t = 0; t < seconds - 0.001f && !Engine.quit; t += Step) Engine.Frame(Step);
	}

	/// <summary>
	/// An active object by names from a root joined by '/'; "name#n" takes the n-th of that name.
	/// </summary>
	public static GameObject Find(string path)
	{
		Transform[] level = Engine.objects.Where(g => g.transform.parent == null).Select(g => g.transform).ToArray();
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			string[] name = part.Split('#');
			// The index after '#' picks among active objects of that name on this level, counted
			// from 0; an index past the end gives null.
			found = level.Where(t => t.name == name[0] && t.gameObject.activeInHierarchy).ElementAtOrDefault(name.Length > 1 ? int.Parse(name[1]) : 0);
			if (found == null) return null;
			// The next part is matched among this object's children only.
			level = found.Cast<Transform>().ToArray();
		}
		return found.gameObject;
	}

	/// <summary>
	/// A line per active object: its path, position, and text, sprite or button state.
	/// </summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null)) Show(g.transform, "", text);
		return text.ToString();
	}

	static void Show(Transform t, string path, StringBuilder text)
	{
		// An inactive object is skipped with its whole subtree; paths print without any '#n', so
		// Find needs the index when names repeat.
		if (!t.gameObject.activeSelf) return;
		path += t.name;
		text.Append(path + " " + t.position);
		if (t.GetComponent<UILabel>()) text.Append(" \"" + t.GetComponent<UILabel>().text + "\"");
		if (t.GetComponent<Text>()) text.Append(" \"" + t.GetComponent<Text>().text + "\"");
		if (t.GetComponent<UISprite>()) text.Append(" sprite " + t.GetComponent<UISprite>().spriteName);
		if (t.GetComponent<Image>()) text.Append(" sprite " + t.GetComponent<Image>().sprite?.name);
		if (t.GetComponent<UIButton>()) text.Append(t.GetComponent<UIButton>().enabled && t.GetComponent<UIButton>().isEnabled ? " [button]" : " [button off]");
		if (t.GetComponent<UIToggle>()) text.Append(" [toggle " + t.GetComponent<UIToggle>().value + "]");
		if (t.GetComponent<UIScrollBar>()) text.Append(" [bar " + t.GetComponent<UIScrollBar>().value + "]");
		if (t.GetComponent<Button>()) text.Append(" [button]");
		text.AppendLine();
		foreach (Transform child in t) Show(child, path + "/", text);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Contains("vr"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// A failing command is printed and the loop reads on.
			try { Host.Run(line); }
			catch (Exception e) { Console.WriteLine(e); }
		}
		// At end of input the host quits by itself, which also saves PlayerPrefs.
		if (!Engine.quit) Application.Quit();
	}
}
