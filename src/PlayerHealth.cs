using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	
	public int myHealth;

	int damageRate;
	// Use this for initialization
	void Start () {
		
		damageRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	/// <summary>
	/// Drain runs per physics step, so damage depends on the fixed timestep.
	/// </summary>
	void FixedUpdate () {
		myHealth -= damageRate;
		// Death comes only once health goes below zero, not at zero; restart is requested every
		// later step too.
		if (myHealth < 0) {
			Kill();
		}
	}
	
	void Kill () {
		GameObject.Find("MapHandler").GetComponent<MapManager>().restart();
	}
	
	public void Hurt (int howMuch) {
		// Sets a rate per step, not a one-off hit; repeated calls do not stack.
		damageRate = howMuch;
	}
	
	public void unHurt () {
		damageRate = 0;
	}
}
