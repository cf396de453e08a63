using UnityEngine;

/// <summary>
/// Holds the Animator of a pour prefab so IceScene can play a named clip on it.
/// </summary>
public class PourScript : MonoBehaviour {

	public Animator foodsAnim;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
