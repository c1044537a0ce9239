// Stand-in for Unity's UI kit (UnityEngine.UI, UnityEngine.Events): not the real one; texts,
// images, buttons with their click events, and a grid that lays its children out.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	/// <summary>
	/// Lays the active children out in rows of constraintCount cells, one unit and a half apart,
	/// as Unity's layout does before each frame is drawn.
	/// </summary>
	public class GridLayoutGroup : MonoBehaviour
	{
		public int constraintCount = 5;

		void LateUpdate()
		{
			int i = 0;
			foreach (Transform t in transform)
				if (t.gameObject.activeSelf) t.localPosition = new Vector3(i % constraintCount, -(i++ / constraintCount), 0) * 1.5f;
		}
	}
}
