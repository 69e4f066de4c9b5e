/*
 * Steps an index through things and wraps it to zero; Start moves it from -1 to 0.
 */
using UnityEngine;

public class SwitchFollow : MonoBehaviour {
	public GameObject[] things;
	int which = -1;
	
	void Start () 
	{
		switchup();
	}
	
	public void switchup () 
	{
		which++;
		if(which == things.Length)
		{
			which = 0;
		}
	}
	
	
	void LateUpdate () 
	{
		
	}
}
