/*
 * A draggable burger ingredient. It remembers its start position, unlocks itself from the Reg
 * flags for its type, and accepts a drag or drop only while BurgerScene's current stage,
 * foodsStep[step - 1], equals its foodType. A valid drop tweens it to targetPos, after which it
 * snaps home hidden and reports its foodID to afterDropFoods, once per item.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragFoods : MonoBehaviour {

	public BurgerScene scene;
	public string foodType = string.Empty;
	public int foodID;

	public Vector3 targetPos;
	float xOrigin;
	float yOrigin;

	public bool changeSprite = true;
	public bool locked = true;
	public GameObject lockIcon;

	bool foodIsDroped;
	bool activeTools = true;

	void Start () {
		xOrigin = gameObject.transform.localPosition.x;
		yOrigin = gameObject.transform.localPosition.y;

		setLock ();
	}

	void Update () {
		
	}

	void setLock()
	{
		// The Reg arrays are indexed with foodID - 1, so foodIDs start at 1. Both bread types read
		// burger_bread.
		switch (foodType) {
		case "Bread Top":
			if (Reg.burger_bread [foodID - 1] == true) {
				unlockItem();
			}
			break;
		case "Bread Bot":
			if (Reg.burger_bread [foodID - 1] == true) {
				locked = false;
			}
			break;
		case "Meat":
			if (Reg.burger_meat [foodID - 1] == true) {
				unlockItem();
			}
			break;
		case "Cheese":
			if (Reg.burger_cheese [foodID - 1] == true) {
				unlockItem();
			}
			break;
		case "Sauce":
			if (Reg.burger_sauce [foodID - 1] == true) {
				unlockItem();
			}
			break;
		case "Vegetable":
			if (Reg.burger_vegetable [foodID - 1] == true) {
				unlockItem();
			}
			break;
		}
	}

	void unlockItem()
	{
		locked = false;
		Destroy (lockIcon);
	}

	public void onDragObject()
	{
		if (activeTools && scene.foodsStep [scene.step-1] == foodType) {
			
			gameObject.GetComponent<SpriteRenderer> ().enabled = true;
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 20;
			scene.currentobject = foodType;

			if (changeSprite) {
				// For example, foodType Meat with foodID 2 loads Sprite/Burger/Meat_2.
				gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/Burger/" + foodType + "_" + foodID);
			}
		}
		// Runs even when the drag is not accepted.
		scene.revTutor ();
	}

	public void onDropObject()
	{
		if (activeTools && scene.foodsStep [scene.step-1] == foodType) {
			// Turning activeTools off makes later drops of this item ignored.
			activeTools = false;
			LeanTween.moveLocal (gameObject, targetPos, 0.5f).setEase (LeanTweenType.easeInBack).setOnComplete (afterTween);
		}
	}

	void afterTween()
	{
		if (!foodIsDroped) {
			foodIsDroped = true;
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 2;
			LeanTween.moveLocal (gameObject, new Vector3 (xOrigin, yOrigin), 0f);
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			scene.afterDropFoods (foodID);
		}
	}
}
