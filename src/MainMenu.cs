/*
 * Main menu that routes its buttons to other GameUI menus. It spawns a preview of the first model
 * under playerNode, animated with OH.oh.menuAvatar. The preview is built on the first enable where
 * OH.oh exists, and later enables keep that copy.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class MainMenu : Menu
{
	public GameObject playerNode;
	GameObject current;

	// Use this for initialization
	void Start () 
	{
		OnEnable();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void onPlay()
	{
		GameUI.ui.open(GameUI.ui.play);
	}
	
	public void onOnline()
	{		
		Analytics.CustomEvent("online");
		GameUI.ui.open(GameUI.ui.dev_online);
	}

	public void onOptions()
	{
		GameUI.ui.open(GameUI.ui.options);
	}
	
		
	
	public void onShop()
	{
		GameUI.ui.open(GameUI.ui.shop);
	}

	void OnEnable()
	{
		if( !OH.oh )
			return;
		
		if( current ) 
			return;
		
		// Only the model's first child is copied, then it is parented and reset so that it sits
		// exactly on playerNode.
		current = (GameObject)GameObject.Instantiate(OH.oh.models[0].model.transform.GetChild(0).gameObject, Vector3.zero, Quaternion.identity);
		current.transform.parent = playerNode.transform;
		current.transform.localPosition = Vector3.zero;
		current.transform.localRotation = Quaternion.identity;
		current.GetComponent<Animator>().runtimeAnimatorController = OH.oh.menuAvatar;
		
	}
	
	public void onQuit()
	{
		Application.Quit();
	}
}
