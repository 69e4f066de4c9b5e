using UnityEngine;


public class VictoryScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Any collider entering wins the game, not only the player.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		Debug.Log("Winner");
		GameObject.Find("MapHandler").GetComponent<MapManager>().win();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
