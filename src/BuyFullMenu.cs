/*
 * Menu whose button opens urlToFull with Application.OpenURL.
 */
using UnityEngine;

public class BuyFullMenu : Menu
{
	public string urlToFull;
	
	public void onClick()
	{
		Application.OpenURL(urlToFull);
	}
}
