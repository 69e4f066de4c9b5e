using UnityEngine;

public class roller : MonoBehaviour {

	public float torque;
	public float max;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		// Adds torque only below the max angular speed, capping how fast it spins.
		if (Mathf.Abs(gameObject.rigidbody2D.angularVelocity) < max){
			gameObject.rigidbody2D.AddTorque(torque);
		}
	}
}
