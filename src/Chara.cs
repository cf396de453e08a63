/*
 * Walks a character back and forth along its local x axis between xOrigin and xTarget. Each leg
 * waits a random 1 to 4 seconds first, and onFinish restarts letsMove, so once a caller starts the
 * coroutine the loop keeps itself going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chara : MonoBehaviour {

	public Animator bodyAnim;

	public string type = string.Empty;

	public float xOrigin;
	public float xTarget;

	public int currentFloor;
	public float dist;

	public bool moveTarget = true;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}

	public IEnumerator letsMove(){
		float delayMove = Random.Range (1.0f, 4.0f);
		yield return new WaitForSeconds (delayMove);

		bodyAnim.Play ("walk");
		// moveTarget chooses the leg and flips on each pass. The negative x scale mirrors the
		// sprite for the walk back to xOrigin.
		if (moveTarget) {
			moveTarget = false;
			gameObject.transform.localScale = new Vector3 (0.3f, 0.3f);
			LeanTween.moveLocalX (
				gameObject, 
				xTarget, 
				2).setOnComplete (onFinish);
		} else {
			moveTarget = true;
			gameObject.transform.localScale = new Vector3 (-0.3f, 0.3f);
			LeanTween.moveLocalX (
				gameObject, 
				xOrigin, 
				2).setOnComplete (onFinish);
		}
	}

	void onFinish(){
		bodyAnim.Play ("idle");
		StartCoroutine (letsMove ());
	}
}
