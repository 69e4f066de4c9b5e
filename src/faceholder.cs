using UnityEngine;

public class faceholder : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		foreach (Transform child in transform)
		{
			if (child.gameObject.tag != "Roller")
			{
				Quaternion temp = child.rotation;
				// Sets a local copy only, so child rotations stay unchanged.
				temp.Set(-9,0,-9,0);
			}
		}

	}
}
