/*
 * Drives the customer's ice cream order card. On Start it collapses its width, counts how many
 * items of each kind are unlocked, picks a random cone, ice, syrup and topping among them and
 * shows their sprites, then grows in after 1 s. getScore checks each served part against the
 * order, marks it on checkArr, adds matches to scorePlayer and moves the arrow highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceOrder : MonoBehaviour {

	public int scorePlayer;
	public GameObject cone;
	public GameObject ice;
	public GameObject syrup;
	public GameObject topping;
	public GameObject[] arrow;
	public GameObject[] checkArr;
	int arrowStep;
	public int id_cone;
	public int id_ice;
	public int id_syrup;
	public int id_topping;
	/// <summary>
	/// These start at 1 so the exclusive upper bound of Random.Range in setOrder covers exactly the
	/// unlocked run.
	/// </summary>
	int max_cone = 1;
	int max_ice = 1;
	int max_syrup = 1;
	int max_topping = 1;

	void Start () {
		LeanTween.scaleX (gameObject, 0f, 0f);
		checkIngredients ();
		setOrder ();
		StartCoroutine (showUp ());
	}

	void Update () {
		
	}

	/// <summary>
	/// Each max is one past the leading run of unlocked items. Flags true, true, false, true give
	/// 3, so the unlocked fourth item is ignored.
	/// </summary>
	void checkIngredients()
	{
		for (int i = 0; i < Reg.icecream_cone.Length; i++) {
			if (Reg.icecream_cone [i] == false) {
				break;
			}
			max_cone++;
		}

		for (int i = 0; i < Reg.icecream_ice.Length; i++) {
			if (Reg.icecream_ice [i] == false) {
				break;
			}
			max_ice++;
		}

		for (int i = 0; i < Reg.icecream_syrup.Length; i++) {
			if (Reg.icecream_syrup [i] == false) {
				break;
			}
			max_syrup++;
		}
		for (int i = 0; i < Reg.icecream_topping.Length; i++) {
			if (Reg.icecream_topping [i] == false) {
				break;
			}
			max_topping++;
		}

	}

	void setOrder()
	{
		// Random.Range with ints excludes the maximum, so max_cone 3 gives id 1 or 2. With nothing
		// unlocked the maximum stays 1 and the id is 1.
		id_cone = Random.Range (1, max_cone);
		id_ice = Random.Range (1, max_ice);
		id_syrup = Random.Range (1, max_syrup);
		id_topping = Random.Range (1, max_topping);

		cone.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/cone" + id_cone);
		ice.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/iceCream" + id_ice);
		syrup.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/sirupBotol" + id_syrup);
		topping.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/IceCream/topping" + id_topping);
	}

	IEnumerator showUp()
	{
		yield return new WaitForSeconds (1f);
		// Grows the width to 0.8 with a bounce; the height is left as it was.
		LeanTween.scaleX (gameObject, 0.8f, 0.5f).setEase (LeanTweenType.easeOutBounce);
	}

	public void getScore(string cat, int id)
	{
		// Slots 0 to 3 of checkArr stand for cone, ice, syrup and topping. Each part shows a right
		// or wrong mark, and a match adds one point.
		switch (cat) {
		case "cone":
			checkArr[0].SetActive(true);
			if (id == id_cone) {
				scorePlayer++;
				checkArr[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
			} else {
				checkArr[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
			}
			break;
		case "iceCream":
			checkArr [1].SetActive (true);
			if (id == id_ice) {
				scorePlayer++;
				checkArr[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
			} else {
				checkArr[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
			}
			break;
		case "syrup":
			checkArr [2].SetActive (true);
			if (id == id_syrup) {
				scorePlayer++;
				checkArr[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
			} else {
				checkArr[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
			}
			break;
		case "topping":
			checkArr [3].SetActive (true);
			if (id == id_topping) {
				scorePlayer++;
				checkArr[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
			} else {
				checkArr[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
			}
			break;
		}

		// arrowStep counts every call, even for an unknown category. Only arrow[arrowStep - 1]
		// turns green, so after the third call arrow[2] is green, and from the fourth call on all
		// three are red.
		arrowStep++;
		for (int i = 0; i < 3; i++) {
			arrow [i].GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/RedArrow");
			if (arrowStep - 1 == i) {
				arrow [i].GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/GreenArrow");
			}
		}
	}
}
