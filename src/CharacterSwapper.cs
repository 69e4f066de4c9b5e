/*
 * Swaps the character, on any key press or touch, from this face and its physics body to another
 * pair. The new body is moved to this object's place and given the old body's velocities. The new
 * face, the new body and their children are then shown, while the old ones and their children are
 * hidden. The active flag passes to the new face's swapper, and only an active swapper moves the
 * player in UpdateCamera.
 */
using UnityEngine;

public class CharacterSwapper : MonoBehaviour {
	public GameObject newPhysics;
	public GameObject newFace;
	public GameObject myPhysics;
	public bool doAtStart = false;
	public GameObject player;
	SwitchFollow camswitch;
	public bool active = true;
	// Use this for initialization
	void Start () {
		if(doAtStart){
			switcheroo();
		}
		camswitch = player.GetComponent<SwitchFollow>();
	}
	void Update(){
		// A swap disables this object, so its Update stops and the newly enabled face's swapper
		// handles later input.
		if(Input.anyKeyDown || Input.touchCount>0){
			switcheroo();
		}
	}
	public void UpdateCamera(){
		print("Moving player!");
		if(active){
			player.transform.position = transform.position;
 		}
	}
	void switcheroo(){
		active = false;
		newFace.GetComponent<CharacterSwapper>().active = true;
		newPhysics.transform.position = transform.position;
		CircleCollider2D newCircle = newPhysics.collider2D as CircleCollider2D;
		CircleCollider2D oldCircle = myPhysics.collider2D as CircleCollider2D;
		// Keeps this object's place, set just above, with z at 0. A bigger new circle is raised
		// by the radius difference: radii 0.5 to 0.8 lifts it 0.3.
		Vector3 newPhysicsPosition = new Vector3(transform.position.x, newPhysics.transform.position.y, 0);
		if (newCircle.radius > oldCircle.radius)
				newPhysicsPosition.y += newCircle.radius - oldCircle.radius;
		newPhysics.transform.position = newPhysicsPosition;
		foreach(Transform child in newPhysics.transform) {
			child.gameObject.SetActive(true);
			child.gameObject.renderer.enabled = true;
		}
		newPhysics.SetActive(true);
		foreach(Transform child in newFace.transform) {
			child.gameObject.SetActive(true);
			child.gameObject.renderer.enabled = true;
		}
		newFace.SetActive(true);
		// The old body is read before it is disabled, so motion carries across the swap.
		newPhysics.rigidbody2D.velocity = myPhysics.rigidbody2D.velocity;
		newPhysics.rigidbody2D.angularVelocity = myPhysics.rigidbody2D.angularVelocity;
		foreach(Transform child in myPhysics.transform) {
			child.gameObject.SetActive(false);
			child.gameObject.renderer.enabled = false;
		}
		myPhysics.SetActive(false);
		foreach(Transform child in transform) {
			child.gameObject.SetActive(false);
			child.gameObject.renderer.enabled = false;
		}
		gameObject.SetActive(false);
		
	}
}
