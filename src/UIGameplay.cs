/*
 * Sets itself as the static IUIGameplay instance in Awake and switches between the end-game and
 * restart panels, closing both before opening one. Each show call assigns pp before SetActive, so
 * the panel's OnEnable reads the new value, and turns on the action transform of
 * VRcontrollerScript.instance. Update copies the controller's money into coinsText every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameplay : MonoBehaviour, IUIGameplay
{
	public static IUIGameplay instance;
	public UIEndGame endGame;
	public UIRestart restartGame;
	public Text coinsText;

	void CloseAll()
	{
		endGame.gameObject.SetActive(false);
		restartGame.gameObject.SetActive(false);
	}

	public void ShowEndGame(float pp)
	{
		CloseAll();
		endGame.pp = pp;
		endGame.gameObject.SetActive(true);
		VRcontrollerScript.instance.actionTransform.gameObject.SetActive(true);
	}

	public void ShowRestartGame(float pp, RestartReason reason)
	{
		CloseAll();
		restartGame.pp = pp;
		// A reason outside these five values keeps the previous title text.
		if (reason == RestartReason.money)
		{
			restartGame.title.text = "NOT ENOUGHT GOLD";
		}
		else if(reason == RestartReason.enemy)
		{
			restartGame.title.text = "STOPPED BY DEFENDER";
		}
		else if(reason == RestartReason.obstacle)
		{
			restartGame.title.text = "CRASHED!";
		}
		else if(reason == RestartReason.sideOut)
		{
			restartGame.title.text = "OUT!";
		}
		else if(reason == RestartReason.noball)
		{
			restartGame.title.text = "NO BALL!";
		}
		restartGame.gameObject.SetActive(true);
		VRcontrollerScript.instance.actionTransform.gameObject.SetActive(true);
	}

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		coinsText.text = "" + GameController.gameController.money;
	}
}
