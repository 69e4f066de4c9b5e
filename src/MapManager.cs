/*
 * Builds a level once at start from a text resource. Each line becomes a row and each character a
 * column, and some letters spawn a prefab from Resources at that grid cell, spaced by blockSize.
 * Rows are laid from the top down. restart and win both show the deathtext GUIText, wait two
 * seconds and reload the current level; win sets its message first.
 */
using UnityEngine;
using System.Collections;
using System;

public class MapManager : MonoBehaviour {

	private GUIText txt;
	public string mapname;
	int height;
	int width;
	GameObject[] mapObjs;
	public float blockSize;
	
	// Use this for initialization
	void Start () {
		txt = GameObject.Find("deathtext").GetComponent<GUIText>();
		txt.enabled = false;
		print("Loading resource " + mapname);
		// Loads a TextAsset from a Resources folder; a missing name makes textFile null and the
		// ToString below throws.
		var textFile = Resources.Load(mapname) as TextAsset;
		print(textFile);
		var ourString = textFile.ToString();
		string[] arr = ourString.Split('\n');
		height = arr.Length;
		
		print(height);		
		// The first row sits at height*blockSize and each later row drops by blockSize. For
		// example, 3 lines with blockSize 1 put the rows at y 3, 2 and 1.
		Vector3 vec = new Vector3(0, height*blockSize, 0);
		foreach(string line in arr){
			vec.x = 0;
			GameObject tile;
			
			for(int i = 0; i<line.Length;i++){
				switch(line[i]){
					case 'g' :
						tile = (GameObject)Instantiate(Resources.Load("ground"));
						tile.transform.position = vec;
					break;
					case 't':
						tile = (GameObject)Instantiate(Resources.Load("Blockswitchers/turfSwitcher"));
						tile.transform.position = vec;
					break;
					case 'w':
						tile = (GameObject)Instantiate(Resources.Load("Blockswitchers/waterSwitcher"));
						tile.transform.position = vec;
					break;
					case 'f':
						tile = (GameObject)Instantiate(Resources.Load("Blockswitchers/geyserSwitch"));
						tile.transform.position = vec;
					break;
					case 's':
						tile = (GameObject)Instantiate(Resources.Load("Blockswitchers/SnowmanSwitcher"));
						tile.transform.position = vec;
					break;
					case 'c':
						tile = (GameObject)Instantiate(Resources.Load("win"));
						tile.transform.position = vec;
					break;
				}
				// Any other character, including a trailing '\r', spawns nothing but still moves x
				// one cell right.
				vec.x = vec.x + blockSize;
			}
			vec.y = vec.y-blockSize;
		}
	}
	
	void DrawMap () 
	{
		
	}
	
	public void restart () {
		
		StartCoroutine("ReloadGame");
		
	}
	
	IEnumerator ReloadGame () {
		txt.enabled = true;
		yield return new WaitForSeconds(2);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void win()
	{
		StartCoroutine("winGame");
	}
	
	IEnumerator winGame () {
		// Only this path sets the text, so restart shows whatever text the GUIText already holds.
		txt.text = "You win! Thanks for playing.";
		txt.enabled = true;
		yield return new WaitForSeconds(2);
		Application.LoadLevel(Application.loadedLevel);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
