using UnityEngine;

public class InvObject : MonoBehaviour 
{
	public Texture2D image;
	public string invData;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	

}
