/*
 * Picks a random burger order from unlocked ingredients, shows it on a card, and scores the
 * player's layers against it. Start flattens the card's x scale to hide it, builds one id limit
 * per category from the Reg flags, picks the ids and their sprites, then opens the card after one
 * second. getScore is called once per added layer with a category name and id; it shows that
 * category's check mark as right or wrong, adds a point on a match, and moves the green arrow
 * along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurgerOrder : MonoBehaviour
{

	public int scorePlayer;
	public GameObject breadBot, meat, cheese, sauce, veg, breadTop;
	public GameObject[] arrow, checkArr;

	/// <summary>
	/// Counts getScore calls; arrow index arrowStep - 1 is the one drawn green.
	/// </summary>
	private int arrowStep = 0;
	/// <summary>
	/// Ids are 1-based and double as sprite name suffixes.
	/// </summary>
	public int id_breadBot, id_meat, id_cheese, id_sauce, id_veg, id_breadTop;
	/// <summary>
	/// Each limit starts at 1 and serves as the exclusive upper bound for Random.Range, so a
	/// category with no unlocked entry always yields id 1.
	/// </summary>
	private int max_breadBot = 1, max_meat = 1, max_cheese = 1, max_sauce = 1, max_veg = 1, max_breadTop = 1;

	// Start is called before the first frame update
	private void Start()
	{
		LeanTween.scaleX(this.gameObject, 0f, 0f);
		checkIngredients();
		setOrder();
		StartCoroutine(showUp());
	}

	// Update is called once per frame
	private void Update()
	{

	}

	/// <summary>
	/// Each limit is one past the last id of the leading run of true entries. For {true, true,
	/// false, true}, the limit is 3. If every entry is true, the limit is Length + 1.
	/// </summary>
	private void checkIngredients()
	{
		// Top and bottom bread share one flag array, so both get the same limit.
		for (int i = 0; i < Reg.burger_bread.Length; i++)
		{
			if (Reg.burger_bread[i] == false)
			{
				break;
			}
			max_breadBot += 1;
			max_breadTop += 1;
		}
		for (int i = 0; i < Reg.burger_meat.Length; i++)
		{
			if (Reg.burger_meat[i] == false)
			{
				break;
			}
			max_meat += 1;
		}
		for (int i = 0; i < Reg.burger_cheese.Length; i++)
		{
			if (Reg.burger_cheese[i] == false)
			{
				break;
			}
			max_cheese += 1;
		}
		for (int i = 0; i < Reg.burger_sauce.Length; i++)
		{
			if (Reg.burger_sauce[i] == false)
			{
				break;
			}
			max_sauce += 1;
		}
		for (int i = 0; i < Reg.burger_vegetable.Length; i++)
		{
			if (Reg.burger_vegetable[i] == false)
			{
				break;
			}
			max_veg += 1;
		}
	}

	private void setOrder()
	{
		// Integer Random.Range excludes its maximum, so a limit of 3 yields id 1 or 2, and a limit
		// of 1 returns 1.
		id_breadBot = Random.Range(1, max_breadBot);
		id_meat = Random.Range(1, max_meat);
		id_cheese = Random.Range(1, max_cheese);
		id_sauce = Random.Range(1, max_sauce);
		id_veg = Random.Range(1, max_veg);
		id_breadTop = Random.Range(1, max_breadTop);

		// The sprite path is built from the id; id_meat 2 loads "Sprite/Burger/Meat_2".
		breadBot.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Bread_Bot_" + id_breadBot);
		meat.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Meat_" + id_meat);
		cheese.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Cheese_" + id_cheese);
		sauce.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/SauceView_" + id_sauce);
		veg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Vegetable_" + id_veg);
		breadTop.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Bread_Top_" + id_breadTop);

		Vector3 vegScale;
		// Vegetable 1 is drawn at 0.8 and any other at 2, applied at once by a zero-length tween.
		if (id_veg == 1)
		{
			vegScale = new Vector3(0.8f, 0.8f);
		}
		else
		{
			vegScale = new Vector3(2f, 2f);
		}
		LeanTween.scale(veg, vegScale, 0f);
	}

	private IEnumerator showUp()
	{
		// The card stays hidden for one second, then its x scale springs to 0.8, not 1.
		yield return new WaitForSeconds(1f);
		LeanTween.scaleX(this.gameObject, .8f, 0.5f).setEase(LeanTweenType.easeOutBounce);
	}

	/// <summary>
	/// A category that matches no case scores nothing, but arrowStep still advances below.
	/// </summary>
	public void getScore(string cat, int id)
	{
		// Check slots map as 0 bottom bread, 1 meat, 2 cheese, 3 vegetable, 4 sauce, 5 top bread.
		switch (cat)
		{
			case "Bread Bot":
				// The mark is shown before its sprite is chosen, so it appears whether the id
				// matched or not.
				checkArr[0].SetActive(true);
				if (id == id_breadBot)
				{
					// Nothing caps the score, so a repeated call for one category can add again.
					scorePlayer += 1;
					checkArr[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
				}
				else
				{
					checkArr[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
				}
				break;
			case "Bread Top":
				checkArr[5].SetActive(true);
				if (id == id_breadTop)
				{
					scorePlayer += 1;
					checkArr[5].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
				}
				else
				{
					checkArr[5].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
				}
				break;
			case "Meat":
				checkArr[1].SetActive(true);
				if (id == id_meat)
				{
					scorePlayer += 1;
					checkArr[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
				}
				else
				{
					checkArr[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
				}
				break;
			case "Cheese":
				checkArr[2].SetActive(true);
				if (id == id_cheese)
				{
					scorePlayer += 1;
					checkArr[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
				}
				else
				{
					checkArr[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
				}
				break;
			case "Vegetable":
				checkArr[3].SetActive(true);
				if (id == id_veg)
				{
					scorePlayer += 1;
					checkArr[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
				}
				else
				{
					checkArr[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
				}
				break;
			case "Sauce":
				checkArr[4].SetActive(true);
				if (id == id_sauce)
				{
					scorePlayer += 1;
					checkArr[4].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
				}
				else
				{
					checkArr[4].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
				}
				break;
		}
		arrowStep += 1;

		// Only the first five arrows are touched: all are reset to red, then arrow arrowStep - 1
		// turns green. After the second call arrow[1] is green; after the sixth, index 5 is never
		// reached and none are green.
		for (int i = 0; i < 5; i++)
		{
			arrow[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/RedArrow");
			if ((arrowStep - 1) == i)
			{
				arrow[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/GreenArrow");
			}
		}
	}

}
