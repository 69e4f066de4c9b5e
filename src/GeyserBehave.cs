using UnityEngine;

public class GeyserBehave : MonoBehaviour {
	
	public float geyserForce;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay2D(Collider2D other) {
		// Applies upward force every physics step while inside; the other collider needs a
		// Rigidbody2D.
		other.rigidbody2D.AddForce(Vector2.up * geyserForce);
	}
}
