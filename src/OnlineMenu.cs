using UnityEngine;

public class OnlineMenu : Menu 
{

	// Use this for initialization
	void Start () 
	{
        // Sends request 1 to the server when the menu first starts.
        Server.SS.Req(1, null, null);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnPlay()
	{
		OH.oh.playOnline();
	}
}
