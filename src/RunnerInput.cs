using UnityEngine;

/// <summary>
/// The runner's input buttons and the on-screen controls the tutorial shows and marks.
/// </summary>
public class RunnerInput : MonoBehaviour
{
	public static RunnerInput input;

	public GameObject[] controls;
	public GameObject[] marks;

	void Awake()
	{
		input = this;
	}

	public bool GetButton(string name)
	{
		return Input.GetButton(name);
	}

	/// <summary>
	/// Shows the first count controls only.
	/// </summary>
	public void HideControls(int count)
	{
		for (int i = 0; i < controls.Length; i++)
		{
			controls[i].SetActive(i < count);
		}
	}

	/// <summary>
	/// Marks control number (1-based); 0 marks none.
	/// </summary>
	public void MarkControls(int number)
	{
		for (int i = 0; i < marks.Length; i++)
		{
			marks[i].SetActive(i == number - 1);
		}
	}
}
