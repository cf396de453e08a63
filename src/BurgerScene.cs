/*
 * Runs one burger-building round. A random customer walks in, the player drags ingredients onto
 * the burger or the cooking pan in the order of foodsStep, and the round ends with scoring, saved
 * rewards and a result popup. The step field is shared with DragFoods, which accepts a drag only
 * when foodsStep[step - 1] matches its own type; enableTools opens each stage and then advances
 * step. Each ingredient drop comes back through afterDropFoods, but the cooked meat returns
 * through showMeat once CookingMeat is dragged onto the burger. Hand hints appear only while
 * Reg.Serve_Burger is 0, one per stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BurgerScene : MonoBehaviour {

	/// <summary>
	/// Points one past the stage now open for dragging. It starts at 0, and enableTools raises it
	/// after enabling each stage, so after the first delayStart it is 1 and the Bread Bot stage is
	/// live.
	/// </summary>
	public int step;
	public string currentobject = string.Empty;
	/// <summary>
	/// Stage order. The Cooking Meat stage opens after the cheese drop and ends when CookingMeat
	/// calls showMeat.
	/// </summary>
	public string[] foodsStep = { "Bread Bot", "Meat", "Cheese", "Cooking Meat", "Sauce", "Vegetable", "Bread Top", "Lets Eat" };

	public Chara chara;
	public BurgerObject burger;
	public CookingMeat cook;
	public BurgerOrder order;
	public DragFoods[] foodsArr;
	public GameObject[] lockArr;
	GameObject gameover;
	GameObject listPopup;

	public GameObject canvas;
	bool gameIsEnded;
	public HandTutor handTutor;
	/// <summary>
	/// One row per hint, taken in tutorCount order: local x, local y and z rotation of the hand. A
	/// full round makes eight showTutor calls (start, bread bottom, meat delay, cheese, showMeat,
	/// sauce, vegetable, bread top), matching the eight rows.
	/// </summary>
	float[,] posTutorArr = { { -6.8f, 1.3f, 180f }, { -6f, -0.6f, 180f }, { -7.2f, -2.5f, 180f }, { -1.7f, -3f, -90f }, { 3.6f, 1.8f, 180f }, { 4.2f, -0.6f, 180f }, { -6.8f, 1.3f, 180f }, { -2.2f, -1f, -90f } };
	int tutorCount;
	public GameObject[] glowArr;

	GameObject glitter;
	/// <summary>
	/// The cheese drop sets this so the next hint is built with dragMeat; showTutor clears it after
	/// use.
	/// </summary>
	bool itsmeat;

	void Start () {

		showChara ();
		StartCoroutine (delayStart (1f));
	}

	void Update () {
		
	}

	void showChara()
	{
		// Random.Range with ints excludes the upper bound, so the prefab loaded is Chara 1, 2 or
		// 3.
		int charaId = Random.Range (1, 4);
		chara = Instantiate (Resources.Load<GameObject> ("Prefabs/Chara/Chara " + charaId).GetComponent<Chara> ());
		// The negative x scale mirrors the character.
		chara.transform.localScale = new Vector3 (-1.7f, 1.7f);
		chara.transform.localPosition = new Vector3 (-7f, -0.7f);

		// The character starts invisible and fades in over the same 1 s it walks to x = -4; when
		// the fade completes, it switches back to idle.
		LeanTween.alpha (chara.gameObject, 0f, 0f);
		chara.bodyAnim.Play ("walk");
		LeanTween.moveLocalX (chara.gameObject, -4f, 1f);
		LeanTween.alpha (chara.gameObject, 1f, 1f).setOnComplete (stopWalk);
	}

	void stopWalk()
	{
		chara.bodyAnim.Play ("idle");
	}

	public void afterDropFoods(int id)
	{
		// The drop is scored before any visuals change. Each case then shows the part, places the
		// next hint and glow, and plays a sound.
		order.getScore (currentobject, id);
		switch (currentobject) {
		case "Bread Bot":
			burger.breadBottom.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/Burger/Bread_Bot_" + id);
			burger.showFoods ("BreadBot");
			showTutor (false);
			showGlow (1);
			showEffect (burger.gameObject);

			Soundmanager.instance.playSFX ("sfx_drop1");
			break;
		case "Bread Top":
			burger.breadTop.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/Burger/Bread_Top_" + id);
			burger.showFoods ("BreadTop");
			burger.GetComponent<Collider2D> ().enabled = true;
			showTutor (true);
			showEffect (burger.gameObject);

			Soundmanager.instance.playSFX ("sfx_drop1");
			break;
		case "Meat":
			burger.meat.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/Burger/Meat_Cook_" + id);
			cook.showIngredients ("meat", id);
			// The meat case locks all 20 ingredients while the meat cooks and returns early,
			// skipping enableTools. delayStart reopens the tools after 3 s, which opens the Cheese
			// stage.
			for (int i = 0; i < 20; i++) {
				foodsArr [i].GetComponent<Collider2D> ().enabled = false;
			}
			showEffect (cook.gameObject);
			StartCoroutine (delayStart (3f));

			Soundmanager.instance.playSfXLoop ("sfx_fried");
			return;
		case "Cheese":
			burger.cheese.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/Burger/Cheese_Cook_" + id);
			cook.showIngredients ("cheese", id);
			itsmeat = true;
			showTutor (true);
			showEffect (cook.gameObject);

			Soundmanager.instance.playSFX ("sfx_drop1");
			break;
		case "Vegetable":
			burger.vegID = id;
			burger.showFoods (currentobject);
			showTutor (false);
			showGlow (0);
			showEffect (burger.gameObject);

			Soundmanager.instance.playSFX ("sfx_drop1");
			break;
		case "Sauce":
			burger.sauceID = id;
			burger.showFoods (currentobject);
			showTutor (false);
			showGlow (4);
			showEffect (burger.gameObject);

			Soundmanager.instance.playSFX ("sfx_ketchup");
			break;
		}
			
		// Opens the next stage and advances step.
		enableTools ();
	}

	/// <summary>
	/// Runs 1 s after start and 3 s after the meat drop. The glow goes to index 2 after meat and to
	/// index 0 otherwise.
	/// </summary>
	IEnumerator delayStart(float delay)
	{
		yield return new WaitForSeconds (delay);
		Debug.Log ("delay is ok");
		showTutor (false);
		enableTools ();
		if (currentobject == "Meat") {
			showGlow (2);
		} else {
			showGlow (0);
		}
	}

	public void enableTools()
	{
		int i = 0;
		// Assumes foodsArr holds at least 20 entries. Every collider is switched off first, then
		// only unlocked items of stage foodsStep[step] are enabled. For example, step 1 enables
		// the unlocked Meat items and leaves step at 2.
		for (i = 0; i < 20; i++) {
			foodsArr [i].GetComponent<Collider2D> ().enabled = false;
			if (foodsArr [i].foodType == foodsStep [step] && !foodsArr [i].locked) {
				foodsArr [i].GetComponent<Collider2D> ().enabled = true;
			}
		}
		step++;
	}

	public void showMeat()
	{
		// Called by CookingMeat after the pan is dropped. It stops the frying loop, adds the meat
		// to the burger and opens the next stage.
		Soundmanager.instance.stopSfXLoop ();

		showEffect (burger.gameObject);

		burger.showFoods ("Meat");
		enableTools ();

		showTutor (false);
		showGlow (3);
	}

	public void endGame()
	{
		// This flag keeps a second call from scoring twice.
		if (!gameIsEnded) {
			gameIsEnded = true;

			burger.gameObject.SetActive (false);
			chara.bodyAnim.Play ("eat");
			Soundmanager.instance.playSFX ("sfx_nyam");

			// A score of 6 counts as two served burgers; any other score counts as one. Rewards
			// are checked and saved before the popup appears.
			if (order.scorePlayer == 6) {
				Reg.Serve_Burger +=2; 
			} else {
				Reg.Serve_Burger ++; 
			}
			GameLib.checkReward ();
			GameLib.save ();
			StartCoroutine (charaHappy ());
		}
	}

	IEnumerator charaHappy()
	{
		// The character eats, turns happy after 1 s, and the popup follows after another 1 s.
		yield return new WaitForSeconds (1f);
		chara.bodyAnim.Play ("happy");

		Soundmanager.instance.playSFX ("sfx_happy");
		yield return new WaitForSeconds (1f);
		showGameover ();
	}

	void showGameover()
	{
		string pathPopup = string.Empty;
		string note = string.Empty;
		if (Reg.somethingNew) {
			// The flag is reset here, so the unlock popup appears only for this result.
			Reg.somethingNew = false;
			pathPopup = "Prefabs/UI/Get Item Popup";
			if (order.scorePlayer == 6) {
				note = "Congratulation! You've unlocked :";
			} else {
				note = "Not bad, you've unlocked :";
			}
		} else {
			pathPopup = "Prefabs/UI/Gameover Popup";
			if (order.scorePlayer == 6) {
				note = "Congratulation! You've finish your task.";
			} else {
				note = "It's not what your friend ordered, but it's not bad.";
			}
		}

		gameover = Instantiate (Resources.Load<GameObject> (pathPopup));
		gameover.transform.SetParent (canvas.transform);
		gameover.transform.localScale = new Vector3 (1f, 1f);
		gameover.transform.localPosition = new Vector3 (0f, 0f);

		gameover.GetComponent<GameOver> ().currentScene = "burger";
		gameover.GetComponent<GameOver> ().note.text = note;
		if (order.scorePlayer == 6) {
			gameover.GetComponent<GameOver> ().titleIcon.sprite = Resources.Load<Sprite> ("Prefabs/UI/txt_awesome");
		} else {
			gameover.GetComponent<GameOver> ().titleIcon.sprite = Resources.Load<Sprite> ("Prefabs/UI/txt_goodJob");
		}
	}

	public void showTutor(bool drag)
	{
		// Hints appear only before the first burger is served. Each call takes the next
		// posTutorArr row and advances tutorCount.
		if (Reg.Serve_Burger == 0) {
			handTutor = Instantiate (Resources.Load<HandTutor> ("Prefabs/UI/HandTutor"));
			handTutor.dragTutor = drag;
			handTutor.dragMeat = itsmeat;
			handTutor.transform.SetParent (gameObject.transform);
			handTutor.transform.localScale = new Vector3 (1f, 1f);
			handTutor.transform.localPosition = new Vector3 (posTutorArr [tutorCount, 0], posTutorArr [tutorCount, 1]);
			LeanTween.rotateZ (handTutor.gameObject, posTutorArr [tutorCount, 2], 0f);
			itsmeat = false;
			tutorCount++;
		}
	}

	public void showGlow(int id)
	{
		// Any id outside the array, such as -1, turns every glow off.
		for (int i = 0; i < glowArr.Length; i++) {
			glowArr [i].SetActive (false);
			if (i == id) {
				glowArr [i].SetActive (true);
			}
		}
	}

	public void revTutor()
	{
		// Removes the current hint and all glows; called when the player starts a drag.
		if (handTutor != null) {
			Destroy (handTutor.gameObject);
			handTutor = null;
		}
		showGlow (-1);
	}

	public void showEffect(GameObject targetParent)
	{
		// Spawns a glitter effect centred on the target object and plays its sound.
		Soundmanager.instance.playSFX ("sfx_glitter");

		glitter = Instantiate (Resources.Load<GameObject> ("Prefabs/Effect/Start Glitter"));
		glitter.transform.SetParent (targetParent.transform);
		glitter.transform.localPosition = new Vector3 (0, 0f);
		glitter.transform.localScale = new Vector3 (1f, 1f);
	}
}
