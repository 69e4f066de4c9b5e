/*
 * Spawns one object per resource name at this position and hides each one, then shows the first.
 * Each key press hides the shown object and shows the next, wrapping back to the start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Switcher : MonoBehaviour {
	public string[] switchBetween;
	
	List<GameObject> objects = new List<GameObject>();
	GameObject currentObject;

	int current;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i<switchBetween.Length;i++){
			currentObject = (GameObject)Instantiate(Resources.Load(switchBetween[i]));
			currentObject.transform.position = transform.position;
			objects.Add(currentObject);
			disable(i);
		}
		// current still holds its default of 0 here, so the first listed name is the one shown.
		enable (current);
	}
	
	void disable (int i) {
		objects[i].SetActive(false);
		objects[i].renderer.enabled = false;
	}
	
	void enable (int i) {
		objects[i].SetActive(true);
		objects[i].renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.anyKeyDown)
		{
			switcheroo();
		}
			
		
		
	}
	
	void switcheroo () {
		disable(current);
		current++;
		if(current>=objects.Count){
			current = 0;
		}
		enable(current);
	}
}
