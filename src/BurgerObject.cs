/*
 * Shows burger layers as they are added and, once the burger is dropped, slides it away and ends
 * the game. Start hides the preset layers at zero scale, and showFoods pops a named layer back in
 * or, for vegetable and sauce, spawns a child prefab chosen by vegID or sauceID. onDrag tells the
 * scene only on the first drag, and onDrop calls scene.endGame after the exit move.
 */
using UnityEngine;

public class BurgerObject : MonoBehaviour
{

	public BurgerScene scene;
	public GameObject breadTop, breadBottom, meat, cheese;
	private GameObject vegetable, sauce;
	/// <summary>
	/// Both ids are read only inside showFoods, so they must be set before the vegetable or sauce
	/// is shown.
	/// </summary>
	public int vegID, sauceID;
	private bool isDrag = false;

	// Start is called before the first frame update
	private void Start()
	{
		// A zero-length tween sets the scale at once, so each layer stays hidden until showFoods
		// grows it.
		LeanTween.scale(breadTop, new Vector3(0f, 0f), 0);
		LeanTween.scale(breadBottom, new Vector3(0f, 0f), 0);
		LeanTween.scale(meat, new Vector3(0f, 0f), 0);
		LeanTween.scale(vegetable, new Vector3(0f, 0f), 0);
		LeanTween.scale(sauce, new Vector3(0f, 0f), 0);
	}

	// Update is called once per frame
	private void Update()
	{

	}

	/// <summary>
	/// A name that matches no case does nothing.
	/// </summary>
	public void showFoods(string foodName)
	{
		switch (foodName)
		{
			case "BreadBot":
				LeanTween.scale(breadBottom, new Vector3(1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack);
				break;
			case "BreadTop":
				LeanTween.scale(breadTop, new Vector3(1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack);
				break;
			case "Meat":
				// Meat grows to only 0.8 of full height, unlike the bread layers.
				LeanTween.scale(meat, new Vector3(1f, 0.8f), 0.5f).setEase(LeanTweenType.easeOutBack);
				break;
			case "Vegetable":
				// Each call spawns a new instance and overwrites the reference, so an earlier
				// instance stays in the scene.
				vegetable = Instantiate(Resources.Load<GameObject>("Prefabs/Pour/Veg Anim " + vegID));
				vegetable.transform.SetParent(this.gameObject.transform);
				vegetable.transform.localPosition = new Vector3(0f, 0f);
				vegetable.transform.localScale = new Vector3(1f, 1f);
				break;
			case "Sauce":
				sauce = Instantiate(Resources.Load<GameObject>("Prefabs/Pour/Sauce Anim"));
				sauce.transform.SetParent(this.gameObject.transform);
				// The sauce sits half a unit below the burger's origin.
				sauce.transform.localPosition = new Vector3(0f, -0.5f);
				sauce.transform.localScale = new Vector3(1f, 1f);
				sauce.GetComponent<Animator>().Play("saus_" + sauceID + "_on");
				break;
		}
	}

	public void onDrag()
	{
		// isDrag is never cleared here, so revTutor runs once per burger.
		if (!isDrag)
		{
			isDrag = true;
			scene.revTutor();
		}
	}

	public void onDrop()
	{
		// Turning off the collider keeps the burger from being hit again while it moves away.
		this.gameObject.GetComponent<Collider2D>().enabled = false;
		// endGame runs only after the 0.5 second move to local (-4, 2.5) finishes.
		LeanTween.moveLocal(this.gameObject, new Vector3(-4f, 2.5f), 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(scene.endGame);
	}
}
