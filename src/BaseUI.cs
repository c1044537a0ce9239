/*
 * Keeps one visible menu at a time plus a stack of earlier menus. open hides the current menu and
 * pushes it, and close pops back to it. The quit button shows only when the stack is empty, and
 * the close button only when there is something to go back to. closeAll drops the whole history.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseUI : MonoBehaviour 
{
	public UIButton quitBtn;
	public UIButton closeBtn;
	
	protected Menu _menu;
	protected Stack<Menu> pop = new Stack<Menu>();
	
	public void open(Menu menu)
	{
		// Opening any menu frees and shows the cursor.
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		if (_menu)
		{
			pop.Push(_menu);	
		}
		
		if (closeBtn) closeBtn.gameObject.SetActive(pop.Count > 0);
		if (quitBtn) quitBtn.gameObject.SetActive(pop.Count == 0);
		
		if (_menu) _menu.gameObject.SetActive(false);
		_menu = menu;
		_menu.gameObject.SetActive(true);
	}
	
	public void close()
	{
		Menu next = null;
		if (pop.Count > 0)
		{
			next = pop.Pop();
		}
			
		if (quitBtn) quitBtn.gameObject.SetActive(pop.Count == 0);
		if (closeBtn) closeBtn.gameObject.SetActive(pop.Count > 0);
		
		
		if (_menu) _menu.gameObject.SetActive(false);		
		_menu = next;
		if (_menu) _menu.gameObject.SetActive(true);		
	}
	
	public void closeAll()
	{
		pop.Clear();
		
		if (_menu) _menu.gameObject.SetActive(false);		
		_menu = null;
	}
	

}
