using UnityEngine;

public class KillPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any collider entering starts drain on the object named Player, at one health per physics
	/// step.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		
		Debug.Log("hurting player");
		GameObject.Find("Player").GetComponent<PlayerHealth>().Hurt(1);
	}
	
	/// <summary>
	/// Leaving stops drain entirely, even if another hazard still overlaps.
	/// </summary>
	void OnTriggerExit2D(Collider2D other) {
		
		GameObject.Find("Player").GetComponent<PlayerHealth>().unHurt();
	}
}
