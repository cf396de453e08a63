/*
 * Runs the cooking pan. Dropped meat scales in and switches to its cooking animation with oil and
 * ciprat shown. Dropped cheese is spawned as its own animated prefab, and once its animation
 * starts, the pan's collider is enabled so the pan can be dragged. Dropping the pan tweens it back
 * to its local origin, hides it and calls BurgerScene.showMeat once.
 */
using UnityEngine;

public class CookingMeat : MonoBehaviour {

	public BurgerScene scene;
	public GameObject meat;
	GameObject cheese;
	public GameObject oil;
	public GameObject ciprat;
	public int meatID;
	public int cheeseID;

	bool meatIsDroped;

	void Start () {
		LeanTween.scale (meat, new Vector3 (0f, 0f), 0f);
		LeanTween.scale (cheese, new Vector3 (0f, 0f), 0f);
		oil.SetActive (false);
		ciprat.SetActive (false);
	}

	void Update () {
		
	}

	public void showIngredients(string type, int foodID)
	{
		// Any type other than "meat" is treated as cheese. foodID picks the animation or prefab;
		// for example, 2 gives "Cheese Anim 2".
		if (type == "meat") {
			meatID = foodID;
			meat.GetComponent<Animator> ().Play ("Daging" + foodID + "_A_idle");
			LeanTween.scale (meat, new Vector3 (1f, 1f), 0.5f).setEase (LeanTweenType.easeOutBack).setOnComplete (cookingMeat);
		} else {
			cheeseID = foodID;
			cheese = Instantiate(Resources.Load<GameObject>("Prefabs/Pour/Cheese Anim " + foodID));
			cheese.transform.SetParent (gameObject.transform);
			cheese.transform.localPosition = new Vector3 (0f, 0f);
			cheese.transform.localScale = new Vector3 (0f, 0f);

			LeanTween.scale (cheese, new Vector3 (1f, 1f), 0.5f).setEase (LeanTweenType.easeOutBack).setOnComplete (cookingCheese);
		}
	}

	public void startDrag()
	{
		oil.SetActive (false);
		ciprat.SetActive (false);

		scene.revTutor ();
	}

	public void dropObject()
	{
		LeanTween.moveLocal (gameObject, new Vector3(0f, 0f), 0.5f).setEase (LeanTweenType.easeInBack).setOnComplete (afterDrop);
	}

	void afterDrop()
	{
		// This guard ensures a repeated tween completion calls showMeat only once.
		if (!meatIsDroped) {
			meatIsDroped = true;
		
			gameObject.SetActive (false);
			scene.showMeat ();
		}
	}

	void cookingMeat()
	{
		oil.SetActive (true);
		ciprat.SetActive (true);
		meat.GetComponent<Animator> ().Play ("Daging" + meatID + "_B_change");
	}

	void cookingCheese()
	{
		cheese.GetComponent<Animator> ().Play ("keju_on");
		GetComponent<Collider2D> ().enabled = true;
	}
}
