using UnityEngine;

public class FollowBall : MonoBehaviour {

	public GameObject[] thingsToCheck;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Before this camera renders, each checked object refreshes its camera via CharacterSwapper;
	/// each needs that component.
	/// </summary>
	void OnPreRender(){
		
		foreach (GameObject thing in thingsToCheck){
			thing.GetComponent<CharacterSwapper>().UpdateCamera();
		}
		
	}

	// Update is called once per frame
	void Update () {
	
	
	}
}
