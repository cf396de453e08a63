/*
 * Holds the ice cream being built. All parts start hidden, showFoods reveals one part per call,
 * and starting a drag lifts the parts above the scene and clears the hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceCream : MonoBehaviour {

	public GameObject cone;
	public GameObject ice;
	public GameObject syrup;
	public IceScene scene;

	void Start () {
		LeanTween.scale (cone, new Vector3 (0f, 0f), 0f);
		LeanTween.scale (ice, new Vector3 (0f, 0f), 0f);
		LeanTween.alpha (syrup, 0f, 0f);
	}

	void Update () {
		
	}

	public void showFoods(string foodName)
	{
		// The cone grows over 0.5 s; the ice appears at once after 0.5 s; the syrup fades in over
		// 1 s after a 1 s delay. Other names, such as topping, show nothing.
		switch (foodName) {
		case "cone":
			LeanTween.scale (cone, new Vector3 (1f, 1f), 0.5f).setEase (LeanTweenType.easeOutBack);
			break;
		case "iceCream":
			StartCoroutine (showIcecream ());
			break;
		case "syrup":
			StartCoroutine (showSyrup ());
			break;
		}
	}

	IEnumerator showIcecream()
	{
		yield return new WaitForSeconds (0.5f);
		LeanTween.scale (ice, new Vector3 (1f, 1f), 0f).setEase (LeanTweenType.easeOutBack);
	}

	IEnumerator showSyrup()
	{
		yield return new WaitForSeconds (1f);
		LeanTween.alpha (syrup, 1f, 1f);
	}

	public void startDrag()
	{
		// Sorting orders 20 to 22 keep cone, ice and syrup stacked in that order while dragged.
		cone.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		ice.GetComponent<SpriteRenderer> ().sortingOrder = 21;
		syrup.GetComponent<SpriteRenderer> ().sortingOrder = 22;

		scene.revTutor ();
	}
}
