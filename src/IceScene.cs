/*
 * Runs one ice cream order. A random customer walks in, the player fills the order in the fixed
 * stage order of foodStep, and the finished ice cream is dropped on the customer. enableTools
 * opens the current stage by enabling only the unlocked items of that kind, then advances step.
 * afterDrop handles each drop: it scores through order, plays a pour animation, swaps sprites and
 * schedules the next stage. After the topping, dropIceCream and endGame add serves, run
 * GameLib.checkReward and save, and show a result popup. While Serve_IceCream is 0, hand hints and
 * glows guide the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceScene : MonoBehaviour {

	/// <summary>
	/// Index into foodStep of the stage that enableTools opens next. After each call it is one
	/// ahead of the open stage.
	/// </summary>
	public int step;

	public IceCream ice;
	public Chara chara;

	public GameObject[] allFoods;

	private GameObject sekopAnim;
	private GameObject syrupAnim;
	private GameObject toppingAnim;

	private GameObject gameover;
	public GameObject canvas;

	/// <summary>
	/// Makes endGame count and save the serve only once, even if the drop tween completes again.
	/// </summary>
	private bool gameIsEnded;

	/// <summary>
	/// The fifth enableTools call, after the topping, looks for items whose type is Serve.
	/// </summary>
	public string[] foodStep = new string[] { "cone", "iceCream", "syrup", "topping", "Serve" };

	public HandTutor handTutor;
	private int tutorCount;
	/// <summary>
	/// One row per tutorial hint, read in order through tutorCount: local x, local y and z rotation
	/// of the hand. A first order calls showTutor five times (start plus four drops), using rows 0
	/// to 4.
	/// </summary>
	private float[,] posTutorArr = new float[,] {
		{ -6.3f, 2.5f, 180 },
		{ -5.8f, -1, 180 },
		{ 3.8f, 1.9f, 180 },
		{ 3.5f, -0.7f, 180 },
		{ -1.5f, -1.1f, -90 },
	};

	public GameObject[] glowArr;
	private GameObject glitter;

	public IceOrder order;

	// Use this for initialization
	void Start () {
		showChara ();
		StartCoroutine (delayStart ());

		showGlow (0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// After 0.2 s, shows the first hint and opens the cone stage at step 0.
	/// </summary>
	IEnumerator delayStart(){
		yield return new WaitForSeconds (0.2f);
		showTutor (false);

		enableTools ();
	}

	/// <summary>
	/// Disables every item collider, then re-enables those whose DragIce type matches the current
	/// stage and that are not locked, so only that stage can be dragged.
	/// </summary>
	public void enableTools(){
		for (int i = 0; i < allFoods.Length; i++) {
			allFoods [i].GetComponent<Collider2D> ().enabled = false;
			if (allFoods [i].GetComponent<DragIce> ().foodType == foodStep [step] && !allFoods [i].GetComponent<DragIce> ().locked) {
				allFoods [i].GetComponent<Collider2D> ().enabled = true;
			}
		}
		step++;
	}

	void showChara(){
		// The integer Random.Range excludes its upper bound, so this picks prefab 1, 2 or 3.
		int charaType = Random.Range (1, 4);
		chara = Instantiate (Resources.Load<GameObject> ("Prefabs/Chara/Chara " + charaType).GetComponent<Chara>());
		chara.transform.localScale = new Vector3 (-1.7f, 1.7f);
		chara.transform.localPosition = new Vector3 (-7f, 0f);

		// Starts fully transparent, then fades in over one second while walking from x -7 to -4;
		// stopWalk switches to idle when the fade ends.
		LeanTween.alpha (chara.gameObject, 0, 0);
		chara.bodyAnim.Play ("walk");
		LeanTween.moveLocalX (chara.gameObject, -4, 1.0f);
		LeanTween.alpha (chara.gameObject, 1, 1.0f).setOnComplete (stopWalk);
	}

	void stopWalk(){
		chara.bodyAnim.Play ("idle");
	}

	public void afterDrop(string foods, int id){
		Soundmanager.instance.playSFX ("sfx_drop1");

		order.getScore (foods, id);

		switch (foods) {
		case "cone":
			// Cone 3 also moves the ice cream to local y 0.45 at once (a zero-length tween).
			if (id == 3) {
				LeanTween.moveLocalY (ice.gameObject, 0.45f, 0f);
			}

			// The sprite path joins the stage and item id, for example Sprite/IceCream/cone2.
			ice.cone.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/" + foods + id);
			showTutor (false);
			showGlow (1);
			break;
		case "iceCream":
			// The pour prefab is parented to the ice cream, and its animation state carries the
			// chosen id, for example sekop_2.
			sekopAnim = Instantiate (Resources.Load<GameObject> ("Prefabs/Pour/sekop"));
			sekopAnim.transform.SetParent (ice.transform);
			sekopAnim.transform.localScale = new Vector3 (1.1f, 1.1f);
			sekopAnim.transform.localPosition = new Vector3 (1.5f, 1.3f);
			sekopAnim.GetComponent<PourScript> ().foodsAnim.Play ("sekop_" + id);

			ice.ice.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/" + foods + id);
			showTutor (false);
			showGlow (2);
			break;
		case "syrup":
			syrupAnim = Instantiate (Resources.Load<GameObject> ("Prefabs/Pour/syrupBotle"));
			syrupAnim.transform.SetParent (ice.transform);
			syrupAnim.transform.localScale = new Vector3 (1.1f, 1.1f);
			syrupAnim.transform.localPosition = new Vector3 (1.3f, 3f);
			syrupAnim.GetComponent<PourScript> ().foodsAnim.Play ("sirup_" + id);

			ice.syrup.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/" + foods + id);
			showTutor (false);
			showGlow (3);
			break;
		case "topping":
			toppingAnim = Instantiate (Resources.Load<GameObject> ("Prefabs/Pour/toppings"));
			toppingAnim.transform.SetParent (ice.transform);
			toppingAnim.transform.localScale = new Vector3 (1.1f, 1.1f);
			toppingAnim.transform.localPosition = new Vector3 (0f, 0f);
			toppingAnim.GetComponent<PourScript> ().foodsAnim.Play ("toppings_" + id);

			// The ice cream's own collider is enabled only after the topping, and the hint created
			// here gets dragTutor set to true.
			ice.GetComponent<Collider2D> ().enabled = true;
			showTutor (true);
			break;
		}

		showEffect (ice.gameObject);
		ice.showFoods (foods);
		StartCoroutine (destroyAnim (foods));
		// Runs for every stage. nextStep waits 0.5 s before opening the next one.
		StartCoroutine (nextStep ());
	}

	IEnumerator nextStep(){
		yield return new WaitForSeconds (0.5f);
		enableTools ();
	}

	/// <summary>
	/// Destroys only the scoop after 1.75 s and the syrup bottle after 2.8 s; any other name ends
	/// with no action.
	/// </summary>
	IEnumerator destroyAnim(string animName){
		switch (animName) {
		case "iceCream":
			yield return new WaitForSeconds (1.75f);
			Destroy (sekopAnim);
			break;
		case "syrup":
			yield return new WaitForSeconds (2.8f);
			Destroy (syrupAnim);
			break;
		}
	}

	/// <summary>
	/// Tweens the ice cream to (-4, 2), over the customer's x of -4 from showChara, with a back
	/// ease, then calls endGame.
	/// </summary>
	public void dropIceCream(){
		LeanTween.moveLocal (
			ice.gameObject, 
			new Vector3 (-4, 2f), 
			0.5f).setEase(LeanTweenType.easeInBack).setOnComplete (endGame);
	}

	void endGame(){
		if (!gameIsEnded) {
			gameIsEnded = true;

			ice.gameObject.SetActive (false);

			chara.bodyAnim.Play ("eat");
			Soundmanager.instance.playSFX ("sfx_nyam");
			// A scorePlayer of 4 counts as two serves. For example, going from 3 to 5 passes the
			// threshold at 4 in checkReward. checkReward must run before save so that the new
			// flags are stored.
			if (order.scorePlayer == 4) {
				Reg.Serve_IceCream += 2;
			} else {
				Reg.Serve_IceCream += 1;
			}
			GameLib.checkReward ();
			GameLib.save ();

			StartCoroutine (charaHappy ());
		}
	}

	IEnumerator charaHappy(){
		yield return new WaitForSeconds (1);
		chara.bodyAnim.Play ("happy");
		Soundmanager.instance.playSFX ("sfx_happy");

		yield return new WaitForSeconds (1);
		showGameover ();
	}

	void showGameover(){
		string popup = string.Empty;
		string message = string.Empty;
		// somethingNew is cleared here so that the next order doesn't show the unlock popup again
		// unless checkReward raises it anew.
		if (Reg.somethingNew) {
			Reg.somethingNew = false;
			popup = "Prefabs/UI/Get Item Popup";
			if (order.scorePlayer == 4) {
				message = "Congratulation! You've unlocked :";
			} else {
				message = "Not bad, you've unlocked :";
			}
		} else {
			popup = "Prefabs/UI/Gameover Popup";
			if (order.scorePlayer == 4) {
				message = "Congratulation! You've finish your task.";
			} else {
				message = "It's not what your friend ordered, but it's not bad.";
			}
		}

		gameover = Instantiate (Resources.Load<GameObject> (popup));
		gameover.transform.SetParent (canvas.transform);
		gameover.transform.localScale = new Vector3 (1, 1);
		gameover.transform.localPosition = new Vector3 (0, 0);
		gameover.GetComponent<GameOver> ().note.text = message;
		if (order.scorePlayer == 4) {
			gameover.GetComponent<GameOver> ().titleIcon.sprite = Resources.Load<Sprite> ("Prefabs/UI/txt_awesome");

		} else {
			gameover.GetComponent<GameOver> ().titleIcon.sprite = Resources.Load<Sprite> ("Prefabs/UI/txt_goodJob");
		}
		gameover.GetComponent<GameOver> ().currentScene = "icecream";
	}

	public void showTutor(bool drag){
		// Hints appear only while Serve_IceCream is still 0. Each call creates a new hand at the
		// next posTutorArr row and overwrites handTutor.
		if (Reg.Serve_IceCream == 0) {
			handTutor = Instantiate (Resources.Load<HandTutor> ("Prefabs/UI/HandTutor"));
			handTutor.dragTutor = drag;
			handTutor.transform.SetParent (gameObject.transform);
			handTutor.transform.localScale = new Vector3 (1, 1);
			handTutor.transform.localPosition = new Vector3 (posTutorArr [tutorCount, 0], posTutorArr [tutorCount, 1]);
			LeanTween.rotateZ (handTutor.gameObject, posTutorArr [tutorCount, 2], 0f);
			tutorCount++;
		}
	}
		
	/// <summary>
	/// Turns on only glowArr[id] and turns off the rest. An id outside the array, such as
	/// revTutor's -1, turns them all off.
	/// </summary>
	public void showGlow(int id){
		for (int i = 0; i < glowArr.Length; i++) {
			glowArr [i].SetActive (false);
			if (i == id) 
				glowArr [id].SetActive (true);
		}
	}

	/// <summary>
	/// Destroys the hand that handTutor currently references, if there is one, and clears every
	/// glow.
	/// </summary>
	public void revTutor(){
		if (handTutor != null) {
			Destroy (handTutor.gameObject);
			handTutor = null;
		}
		showGlow (-1);
	}

	/// <summary>
	/// Plays the glitter sound and places a new glitter effect at the target's local origin,
	/// parented so that it moves with the target.
	/// </summary>
	public void showEffect(GameObject targetParent){
		Soundmanager.instance.playSFX ("sfx_glitter");
		glitter = Instantiate (Resources.Load<GameObject> ("Prefabs/Effect/Start Glitter"));
		glitter.transform.SetParent (targetParent.transform);
		glitter.transform.localPosition = new Vector3 (0f, 0f);
		glitter.transform.localScale = new Vector3 (1f, 1f);
	}

}
