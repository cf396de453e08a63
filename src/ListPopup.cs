using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item list: every item of the three shops, burger rows first, then ice cream, then pizza,
/// each with its icon, its title and a lock while it is not unlocked.
/// </summary>
public class ListPopup : MonoBehaviour {

	public bool itsMainmenu;
	public GameOver popupParent;

	public Image[] itemIcon;
	public Text[] itemName;
	public GameObject[] lockIcon;

	void Start () {
		// Each flag is the one that GameLib.checkReward sets for that row.
		bool[] burgerUnlocked = { Reg.IceCreamShop, Reg.burger_bread [1], Reg.burger_meat [1], Reg.burger_cheese [1], Reg.burger_sauce [1], Reg.burger_vegetable [1],
			Reg.burger_bread [2], Reg.burger_meat [2], Reg.burger_cheese [2], Reg.burger_sauce [2], Reg.burger_vegetable [2], Reg.burger_meat [3], Reg.burger_vegetable [3] };
		bool[] iceUnlocked = { Reg.PizzaShop, Reg.icecream_cone [1], Reg.icecream_ice [1], Reg.icecream_syrup [1], Reg.icecream_topping [1], Reg.icecream_cone [2],
			Reg.icecream_ice [2], Reg.icecream_syrup [2], Reg.icecream_topping [2], Reg.icecream_ice [3], Reg.icecream_topping [3], Reg.icecream_topping [4], Reg.icecream_topping [5] };
		bool[] pizzaUnlocked = { Reg.pizza_dough [1], Reg.pizza_sauce [1], Reg.pizza_cheese [1], Reg.pizza_meat [1], Reg.pizza_veg [1], Reg.pizza_dough [2], Reg.pizza_sauce [2],
			Reg.pizza_cheese [2], Reg.pizza_meat [2], Reg.pizza_veg [2], Reg.pizza_meat [3], Reg.pizza_veg [3], Reg.pizza_meat [4], Reg.pizza_veg [4], Reg.pizza_meat [5], Reg.pizza_veg [5] };

		int row = 0;
		row = showItems (row, GameLib.burgerItemTitle, Reg.burgerItemIcon, burgerUnlocked);
		row = showItems (row, GameLib.iceItemTitle, Reg.iceItemIcon, iceUnlocked);
		showItems (row, GameLib.pizzaItemTitle, Reg.pizzaItemIcon, pizzaUnlocked);
	}

	int showItems (int row, string[] titles, string[,] icons, bool[] unlocked) {
		for (int i = 0; i < titles.Length; i++, row++) {
			itemIcon [row].sprite = Resources.Load<Sprite> (icons [i, 0]);
			itemName [row].text = titles [i];
			lockIcon [row].SetActive (!unlocked [i]);
		}
		return row;
	}

	public void closeList () {
		Soundmanager.instance.playSFX ("sfx_button");
		if (!itsMainmenu) {
			popupParent.gameObject.SetActive (true);
		}
		Destroy (gameObject);
	}
}
