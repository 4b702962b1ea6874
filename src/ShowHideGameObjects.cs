/*
 * Activates or deactivates every GameObject in the objects array together; the array must be
 * assigned first.
 */
using UnityEngine;

public class ShowHideGameObjects : MonoBehaviour
{
	public GameObject[] objects = null;
	
	public void ShowGameObjects()
	{
		for(int i=0; i<objects.Length; i++)
		    objects[i].SetActive(true);
	}
	
	public void HideGameObjects()
	{
		for(int i=0; i<objects.Length; i++)
	    	objects[i].SetActive(false);
	}	
}
