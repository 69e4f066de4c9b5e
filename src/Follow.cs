using UnityEngine;

public class Follow : MonoBehaviour {
	
	public GameObject whatToFollow;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate so it copies the target's position after this frame's movement.
		transform.position = whatToFollow.transform.position;
	
	}
}
