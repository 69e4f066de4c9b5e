using UnityEngine;

public class SPACETOCONTINUE : MonoBehaviour {
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		// Any key or touch loads the scene named Scene.
		if (Input.anyKeyDown || Input.touches.Length>0)
		{
			Application.LoadLevel("Scene");
		}			
	}
}
