using UnityEngine;

public class PauseMenu : Menu 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	/// <summary>
	/// Time stops while pause is shown and resumes on hide or destroy, so a scene change never
	/// leaves the game frozen.
	/// </summary>
	void OnEnable()
	{
		Time.timeScale = 0;
	}
	
	void OnDisable()
	{
		Time.timeScale = 1;
	}
	
	void OnDestroy()
	{
		Time.timeScale = 1;
	}
	
	public void onFreeLife()
	{
		
	}

	public void onRestart()
	{
		GameController.gameController.Restart();
	}
}
