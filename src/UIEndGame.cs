/*
 * On enable, fills the end-of-level panel with the gold count and three stars at pp thresholds
 * 0.3, 0.6 and 0.9. Below 0.6 it relabels the first button to RETRY, which then restarts;
 * otherwise that button loads the level after the Test_ number. The second button loads
 * MainMenuVR.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEndGame : MonoBehaviour 
{
	public Image[] stars;
	public Text goldText;
	public Text firstButtonText;
	public Text title;

	public float pp;

	public Sprite fullStar;
	public Sprite emptyStar;
	
	public void FirstButtonPressed()
	{
		if (pp < 0.6f)
		{
            GameController.gameController.Restart();
		}
		else
		{
            int level = int.Parse(Application.loadedLevelName.Substring("Test_".Length));
            OH.oh.playLevel(level + 1);
		}
	}

	public void SecondButtonPressed()
	{
		Application.LoadLevel("MainMenuVR");
	}

	void OnEnable()
	{
		goldText.text = "" + GameController.gameController.money + " gold";

		stars[0].sprite = pp > 0.3f ? fullStar : emptyStar;
		stars[1].sprite = pp > 0.6f ? fullStar : emptyStar;
		stars[2].sprite = pp > 0.9f ? fullStar : emptyStar;
	
		if (pp < 0.6f)
		{
			firstButtonText.text = "RETRY";
			title.text = "Not enought gold";
		}
	}

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
