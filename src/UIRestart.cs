/*
 * On enable, sets three stars from pp at thresholds 0.3, 0.6 and 0.9. Its buttons restart through
 * the game controller or load MainMenuVR.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRestart : MonoBehaviour
{
	public Image[] stars;
	public Text title;

	public float pp;

	public Sprite fullStar;
	public Sprite emptyStar;


	void OnEnable()
	{
		stars[0].sprite = pp > 0.3f ? fullStar : emptyStar;
		stars[1].sprite = pp > 0.6f ? fullStar : emptyStar;
		stars[2].sprite = pp > 0.9f ? fullStar : emptyStar;
	}

	public void PressedRestart()
	{
		GameController.gameController.Restart();
	}
	
	public void PressedMenu()
	{
		Application.LoadLevel("MainMenuVR");
	}

	void Update () {
	
	}
}
