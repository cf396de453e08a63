/*
 * A draggable ice cream part that works like the burger ingredient but for IceScene. It unlocks
 * from the Reg icecream flags and accepts a drag or drop only while scene.foodStep[step - 1]
 * equals its foodType. After one drop, it tweens into targetPos, snaps back hidden and calls
 * scene.afterDrop with its type and id.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragIce : MonoBehaviour {

	public int foodID;
	public string foodType = string.Empty;
	Vector3 oriPos;
	public Vector3 targetPos;
	public GameObject spoon;
	public IceScene scene;

	public bool locked = true;
	public GameObject lockIcon;

	bool foodIsDroped;
	bool activeTools = true;

	void Start () {
		
		oriPos = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
		setLock ();
	}

	void Update () {
		
	}

	void setLock()
	{
		switch (foodType) {
		case "cone":
			if (Reg.icecream_cone [foodID-1] == true) {
				unlockItem ();
			}
			break;
		case "iceCream":
			if (Reg.icecream_ice [foodID-1] == true) {
				unlockItem ();
			}
			break;
		case "syrup":
			if (Reg.icecream_syrup [foodID-1] == true) {
				unlockItem ();
			}
			break;
		case "topping":
			if (Reg.icecream_topping [foodID-1] == true) {
				unlockItem ();
			}
			break;
		}
	}

	void unlockItem()
	{
		locked = false;
		Destroy (lockIcon);
	}

	public void onDrag()
	{
		if (activeTools && scene.foodStep [scene.step-1] == foodType) {
			// Syrup keeps its sprite hidden while dragged. Other types show a sprite such as
			// Sprite/IceCream/cone3 for cone id 3, and ice cream also shows the spoon.
			if (foodType != "syrup") {
				gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/" + foodType + foodID);
			}
			if (foodType == "iceCream") {
				spoon.SetActive (true);
			}
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 20;
			scene.revTutor ();
		}
	}

	public void onDrop()
	{
		if (activeTools && scene.foodStep [scene.step-1] == foodType) {
			activeTools = false;
			LeanTween.moveLocal (gameObject, targetPos, 0.75f).setEase (LeanTweenType.easeInBack).setOnComplete (afterTween);
		}
	}

	void afterTween()
	{
		// Runs once; the spoon is hidden again before the item returns to its start position.
		if (!foodIsDroped) {
			foodIsDroped = true;
			if (foodType == "iceCream") {
				spoon.SetActive (false);
			}
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			LeanTween.moveLocal (gameObject, oriPos, 0f);
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 2;
			scene.afterDrop (foodType, foodID);
		}
	}
}
