/*
 * Holds static game helpers: an ad counter, the unlock rules that checkReward applies to the serve
 * counters in Reg, and save, load and reset, which persist Reg through PlayerPrefs and
 * PlayerPrefsX. When checkReward reaches a threshold, it sets that unlock flag once and calls
 * checkName. checkName copies the item's icon, picture size and title into currentIcon, usePicSize
 * and currentNewItem and raises Reg.somethingNew for a result popup to read. IceScene.endGame runs
 * checkReward before save, so new unlocks are stored. reset writes the default arrays and saves at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLib : MonoBehaviour {

	/// <summary>
	/// Hold the latest unlock that checkName found. When one checkReward call unlocks several
	/// items, each overwrites the last, so only the final one remains here.
	/// </summary>
	public static string currentNewItem = string.Empty;
	public static string currentIcon = string.Empty;

	/// <summary>
	/// Row indexes into the title arrays and the Reg icon tables. checkReward sets each one just
	/// before its checkName call.
	/// </summary>
	public static int currentBurgerList = 0;
	public static int currentIceList = 0;
	public static int currentPizzaList = 0;

	/// <summary>
	/// Filled from column 1 of the Reg icon row of the latest unlock; currentIcon comes from column
	/// 0 of the same row.
	/// </summary>
	public static string usePicSize = string.Empty;

	/// <summary>
	/// Indexed by currentBurgerList 0 to 12, in the same order as the burger thresholds in
	/// checkReward. Row 0 is the entry shown when the first burger serve opens Reg.IceCreamShop.
	/// </summary>
	public static string[] burgerItemTitle = new []{ 
		"Icecream Shop",
		"Black Bread",
		"Black Fish",
		"Cheddar Chesse",
		"Mayonaise",
		"Tomatto",
		"Donuts Bread",
		"Tenderloin Beef",
		"Mozarella",
		"Tomatto Sauce",
		"Red Onion",
		"Salmon",
		"Cucumbers",
	};

	/// <summary>
	/// Indexed by currentIceList, rows 0 to 12 used by checkReward.
	/// </summary>
	public static string[] iceItemTitle = new []{ 
		"Pizza Shop", 
		"Choco Cone",
		"Stowberry Ice",
		"Stroberry Syrup",
		"Ring Candy",
		"Fish Cone",
		"Vanilla Ice",
		"Blueberry Syrup",
		"Choco Ball",
		"Orange Ice",
		"Jelly Bean",
		"Kismis",
		"M&M",
	};

	/// <summary>
	/// Indexed by currentPizzaList 0 to 15, one row per pizza threshold in checkReward. There is no
	/// shop row here: row 0 is the first pizza_dough unlock.
	/// </summary>
	public static string[] pizzaItemTitle = new []{ 
		"Square Dough",
		"Chili Sauce",
		"Cheddar Chesse",
		"Tuna",
		"Tomatto",
		"Love Dough",
		"Mayonaise",
		"Mozarella",
		"Nugget",
		"Cucumbers",
		"Bacon",
		"Peppers",
		"Beef Meats",
		"Olives",
		"Shrimp",
		"Mashrooms",
	};

	/// <summary>
	/// Counts countingAds calls and wraps back to 0 on every third call. save never writes it.
	/// </summary>
	public static int countAds = 0;
	private static bool showNow = false;


	/// <summary>
	/// Returns true on every third call (3rd, 6th, 9th and so on) and false otherwise. For example,
	/// with countAds at 2, the call raises it to 3, resets it to 0 and returns true.
	/// </summary>
	public static bool countingAds(){
		countAds++;

		showNow = false;
		if (countAds == 3) {
			countAds = 0;
			showNow = true;
		}

		return showNow;
	}

	/// <summary>
	/// Each block tests one serve threshold together with the flag it unlocks. Because the flag
	/// stays true, each unlock fires at most once. The blocks are independent, so a counter that
	/// jumps past several thresholds unlocks all of them in one call, in list order. For example,
	/// Serve_Burger going from 4 to 7 unlocks burger_meat[1] (row 2) and then burger_cheese[1] (row
	/// 3), leaving currentBurgerList at 3.
	/// </summary>
	public static void checkReward(){
		if (Reg.Serve_Burger >= 1 && Reg.IceCreamShop == false) {
			Reg.IceCreamShop = true;

			currentBurgerList = 0;
			checkName ("burger");
		}

		// The burger thresholds rise by 2 from 1 to 25. reset already makes index 0 of each
		// ingredient array true, so ingredient unlocks start at index 1. burger_meat and
		// burger_vegetable go up to index 3, which fits their four-entry arrays.
		if (Reg.Serve_Burger >= 3 && Reg.burger_bread [1] == false) {
			Reg.burger_bread [1] = true;

			currentBurgerList = 1;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 5 && Reg.burger_meat [1] == false) {
			Reg.burger_meat [1] = true;

			currentBurgerList = 2;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 7 && Reg.burger_cheese [1] == false) {
			Reg.burger_cheese [1] = true;

			currentBurgerList = 3;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 9 && Reg.burger_sauce [1] == false) {
			Reg.burger_sauce [1] = true;

			currentBurgerList = 4;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 11 && Reg.burger_vegetable [1] == false) {
			Reg.burger_vegetable [1] = true;

			currentBurgerList = 5;
			checkName ("burger");
		}


		if (Reg.Serve_Burger >= 13 && Reg.burger_bread [2] == false) {
			Reg.burger_bread [2] = true;

			currentBurgerList = 6;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 15 && Reg.burger_meat [2] == false) {
			Reg.burger_meat [2] = true;

			currentBurgerList = 7;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 17 && Reg.burger_cheese [2] == false) {
			Reg.burger_cheese [2] = true;

			currentBurgerList = 8;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 19 && Reg.burger_sauce [2] == false) {
			Reg.burger_sauce [2] = true;

			currentBurgerList = 9;
			checkName ("burger");
		}
		if (Reg.Serve_Burger >= 21 && Reg.burger_vegetable [2] == false) {
			Reg.burger_vegetable [2] = true;

			currentBurgerList = 10;
			checkName ("burger");
		}


		if (Reg.Serve_Burger >= 23 && Reg.burger_meat [3] == false) {
			Reg.burger_meat [3] = true;

			currentBurgerList = 11;
			checkName ("burger");
		}

		if (Reg.Serve_Burger >= 25 && Reg.burger_vegetable [3] == false) {
			Reg.burger_vegetable [3] = true;

			currentBurgerList = 12;
			checkName ("burger");
		}

		/* Ice Cream */

		if (Reg.Serve_IceCream >= 2 && Reg.PizzaShop == false) {
			// The ice cream thresholds run from 2 to 26 in steps of 2 and give currentIceList 0 to
			// 12. The first one opens the pizza shop. A perfect ice cream order adds 2 serves, and
			// the independent blocks still catch every threshold passed.
			Reg.PizzaShop = true;

			currentIceList = 0;
			checkName ("icecream");
		}

		if (Reg.Serve_IceCream >= 4 && Reg.icecream_cone [1] == false) {
			Reg.icecream_cone [1] = true;

			currentIceList = 1;
			checkName ("icecream");
		}
		if (Reg.Serve_IceCream >= 6 && Reg.icecream_ice [1] == false) {
			Reg.icecream_ice [1] = true;

			currentIceList = 2;
			checkName ("icecream");
		}
		if (Reg.Serve_IceCream >= 8 && Reg.icecream_syrup [1] == false) {
			Reg.icecream_syrup [1] = true;

			currentIceList = 3;
			checkName ("icecream");
		}
		if (Reg.Serve_IceCream >= 10 && Reg.icecream_topping [1] == false) {
			Reg.icecream_topping [1] = true;

			currentIceList = 4;
			checkName ("icecream");
		}


		if (Reg.Serve_IceCream >= 12 && Reg.icecream_cone [2] == false) {
			Reg.icecream_cone [2] = true;

			currentIceList = 5;
			checkName ("icecream");
		}
		if (Reg.Serve_IceCream >= 14 && Reg.icecream_ice [2] == false) {
			Reg.icecream_ice [2] = true;

			currentIceList = 6;
			checkName ("icecream");
		}
		if (Reg.Serve_IceCream >= 16 && Reg.icecream_syrup [2] == false) {
			Reg.icecream_syrup [2] = true;

			currentIceList = 7;
			checkName ("icecream");
		}
		if (Reg.Serve_IceCream >= 18 && Reg.icecream_topping [2] == false) {
			Reg.icecream_topping [2] = true;

			currentIceList = 8;
			checkName ("icecream");
		}


		// icecream_ice reaches index 3 and icecream_topping reaches index 5 here, matching the
		// four- and six-entry arrays that reset builds.
		if (Reg.Serve_IceCream >= 20 && Reg.icecream_ice [3] == false) {
			Reg.icecream_ice [3] = true;

			currentIceList = 9;
			checkName ("icecream");
		}

		if (Reg.Serve_IceCream >= 22 && Reg.icecream_topping [3] == false) {
			Reg.icecream_topping [3] = true;

			currentIceList = 10;
			checkName ("icecream");
		}

		if (Reg.Serve_IceCream >= 24 && Reg.icecream_topping [4] == false) {
			Reg.icecream_topping [4] = true;

			currentIceList = 11;
			checkName ("icecream");
		}

		if (Reg.Serve_IceCream >= 26 && Reg.icecream_topping [5] == false) {
			Reg.icecream_topping [5] = true;

			currentIceList = 12;
			checkName ("icecream");
		}

		/* Pizza */
		if (Reg.Serve_Pizza >= 2 && Reg.pizza_dough [1] == false) {
			// The pizza thresholds run from 2 to 32 in steps of 2 and give currentPizzaList 0 to
			// 15. pizza_meat and pizza_veg alternate up to index 5, which fits their six-entry
			// arrays from reset.
			Reg.pizza_dough [1] = true;

			currentPizzaList = 0;
			checkName ("pizza");
		}
		if (Reg.Serve_Pizza >= 4 && Reg.pizza_sauce [1] == false) {
			Reg.pizza_sauce [1] = true;

			currentPizzaList = 1;
			checkName ("pizza");
		}
		if (Reg.Serve_Pizza >= 6 && Reg.pizza_cheese [1] == false) {
			Reg.pizza_cheese [1] = true;

			currentPizzaList = 2;
			checkName ("pizza");
		}
		if (Reg.Serve_Pizza >= 8 && Reg.pizza_meat [1] == false) {
			Reg.pizza_meat [1] = true;

			currentPizzaList = 3;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 10 && Reg.pizza_veg [1] == false) {
			Reg.pizza_veg [1] = true;

			currentPizzaList = 4;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 12 && Reg.pizza_dough [2] == false) {
			Reg.pizza_dough [2] = true;

			currentPizzaList = 5;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 14 && Reg.pizza_sauce [2] == false) {
			Reg.pizza_sauce [2] = true;

			currentPizzaList = 6;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 16 && Reg.pizza_cheese [2] == false) {
			Reg.pizza_cheese [2] = true;

			currentPizzaList = 7;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 18 && Reg.pizza_meat [2] == false) {
			Reg.pizza_meat [2] = true;

			currentPizzaList = 8;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 20 && Reg.pizza_veg [2] == false) {
			Reg.pizza_veg [2] = true;

			currentPizzaList = 9;
			checkName ("pizza");
		}


		if (Reg.Serve_Pizza >= 22 && Reg.pizza_meat [3] == false) {
			Reg.pizza_meat [3] = true;

			currentPizzaList = 10;
			checkName ("pizza");
		}
		if (Reg.Serve_Pizza >= 24 && Reg.pizza_veg [3] == false) {
			Reg.pizza_veg [3] = true;

			currentPizzaList = 11;
			checkName ("pizza");
		}

		if (Reg.Serve_Pizza >= 26 && Reg.pizza_meat [4] == false) {
			Reg.pizza_meat [4] = true;

			currentPizzaList = 12;
			checkName ("pizza");
		}
		if (Reg.Serve_Pizza >= 28 && Reg.pizza_veg [4] == false) {
			Reg.pizza_veg [4] = true;

			currentPizzaList = 13;
			checkName ("pizza");
		}


		if (Reg.Serve_Pizza >= 30 && Reg.pizza_meat [5] == false) {
			Reg.pizza_meat [5] = true;

			currentPizzaList = 14;
			checkName ("pizza");
		}
		if (Reg.Serve_Pizza >= 32 && Reg.pizza_veg [5] == false) {
			Reg.pizza_veg [5] = true;

			currentPizzaList = 15;
			checkName ("pizza");
		}
	}

	/// <summary>
	/// Raises Reg.somethingNew, then copies the unlocked item's data using the row index for that
	/// shop. Column 0 of the Reg icon row goes to currentIcon and column 1 to usePicSize, and the
	/// title comes from this class's array at the same index. A shop string other than the three
	/// cases only raises the flag.
	/// </summary>
	static void checkName(string shop){
		Reg.somethingNew = true;

		switch(shop){
		case "burger":
			currentIcon = Reg.burgerItemIcon [currentBurgerList, 0];
			usePicSize = Reg.burgerItemIcon [currentBurgerList, 1];
			currentNewItem = burgerItemTitle [currentBurgerList];
			break;
		case "icecream":
			currentIcon = Reg.iceItemIcon [currentIceList, 0];
			usePicSize = Reg.iceItemIcon [currentIceList, 1];
			currentNewItem = iceItemTitle [currentIceList];
			break;
		case "pizza":
			currentIcon = Reg.pizzaItemIcon [currentPizzaList, 0];
			usePicSize = Reg.pizzaItemIcon [currentPizzaList, 1];
			currentNewItem = pizzaItemTitle [currentPizzaList];
			break;
		}
	}

	/// <summary>
	/// Writes the shop flags, the three serve counters and every ingredient unlock array under
	/// fixed keys. load reads the same keys back, so renaming a key here means renaming it in load
	/// as well.
	/// </summary>
	public static void save(){
		Debug.Log ("your data has been saved !");
		/* save all date here */

		PlayerPrefsX.SetBool("BurgerShop", Reg.BurgerShop);
		PlayerPrefsX.SetBool("IceCreamShop", Reg.IceCreamShop);
		PlayerPrefsX.SetBool("PizzaShop", Reg.PizzaShop);

		/* Counter */
		PlayerPrefs.SetInt ("ServeBurger", Reg.Serve_Burger);
		// ServeBurger doubles as the marker that load checks before it restores anything.
		PlayerPrefs.SetInt ("ServeIceCream", Reg.Serve_IceCream);
		PlayerPrefs.SetInt ("ServePizza", Reg.Serve_Pizza);


		/* Burger List */
		PlayerPrefsX.SetBoolArray("Burger_Bread", Reg.burger_bread);
		PlayerPrefsX.SetBoolArray("Burger_Meat", Reg.burger_meat);
		PlayerPrefsX.SetBoolArray("Burger_Cheese", Reg.burger_cheese);
		PlayerPrefsX.SetBoolArray("Burger_Sauce", Reg.burger_sauce);
		PlayerPrefsX.SetBoolArray("Burger_Veg", Reg.burger_vegetable);


		/* IceCream List */
		PlayerPrefsX.SetBoolArray("Ice_cone", Reg.icecream_cone);
		PlayerPrefsX.SetBoolArray("Ice_ice", Reg.icecream_ice);
		PlayerPrefsX.SetBoolArray("Ice_syrup", Reg.icecream_syrup);
		PlayerPrefsX.SetBoolArray("Ice_topping", Reg.icecream_topping);


		/* Pizza List */
		PlayerPrefsX.SetBoolArray("Pizza_Dough", Reg.pizza_dough);
		PlayerPrefsX.SetBoolArray("Pizza_Sauce", Reg.pizza_sauce);
		PlayerPrefsX.SetBoolArray("Pizza_Cheese", Reg.pizza_cheese);
		PlayerPrefsX.SetBoolArray("Pizza_Meat", Reg.pizza_meat);
		PlayerPrefsX.SetBoolArray("Pizza_Veg", Reg.pizza_veg);
	}

	/// <summary>
	/// Treats a stored ServeBurger above 0 as proof that saved progress exists. PlayerPrefs.GetInt
	/// returns 0 for a missing key, so on a first run, or when the saved burger count is still 0,
	/// Reg keeps whatever it already holds.
	/// </summary>
	public static void load(){
		int checkIfHaveData = PlayerPrefs.GetInt ("ServeBurger");
		if (checkIfHaveData > 0) {
			Debug.Log ("Your data loaded !");
			/* load all data here */
			Reg.BurgerShop = PlayerPrefsX.GetBool ("BurgerShop");
			Reg.IceCreamShop = PlayerPrefsX.GetBool ("IceCreamShop");
			Reg.PizzaShop = PlayerPrefsX.GetBool ("PizzaShop");

			Reg.Serve_Burger = PlayerPrefs.GetInt ("ServeBurger");
			Reg.Serve_IceCream = PlayerPrefs.GetInt ("ServeIceCream");
			Reg.Serve_Pizza = PlayerPrefs.GetInt ("ServePizza");

			// Each array is replaced with the stored one, so its length is whatever save last
			// wrote, not the length reset builds.
			Reg.burger_bread = PlayerPrefsX.GetBoolArray ("Burger_Bread");
			Reg.burger_meat = PlayerPrefsX.GetBoolArray ("Burger_Meat");
			Reg.burger_cheese = PlayerPrefsX.GetBoolArray ("Burger_Cheese");
			Reg.burger_sauce = PlayerPrefsX.GetBoolArray ("Burger_Sauce");
			Reg.burger_vegetable = PlayerPrefsX.GetBoolArray ("Burger_Veg");

			Reg.icecream_cone = PlayerPrefsX.GetBoolArray ("Ice_cone");
			Reg.icecream_ice = PlayerPrefsX.GetBoolArray ("Ice_ice");
			Reg.icecream_syrup = PlayerPrefsX.GetBoolArray ("Ice_syrup");
			Reg.icecream_topping = PlayerPrefsX.GetBoolArray ("Ice_topping");

			Reg.pizza_dough = PlayerPrefsX.GetBoolArray ("Pizza_Dough");
			Reg.pizza_sauce = PlayerPrefsX.GetBoolArray ("Pizza_Sauce");
			Reg.pizza_cheese = PlayerPrefsX.GetBoolArray ("Pizza_Cheese");
			Reg.pizza_meat = PlayerPrefsX.GetBoolArray ("Pizza_Meat");
			Reg.pizza_veg = PlayerPrefsX.GetBoolArray ("Pizza_Veg");
		} else {
			Debug.Log ("you haven't data");
		}
	}

	/// <summary>
	/// Restores a new game: only the burger shop is open, all counters are 0, and only index 0 of
	/// each ingredient array is unlocked. These array lengths bound the indexes checkReward writes;
	/// for example, pizza_meat needs six entries for index 5. Serve_Burger is saved as 0, so a
	/// later load skips reading these values back.
	/// </summary>
	public static void reset(){
		Reg.BurgerShop = true;
		Reg.IceCreamShop = false;
		Reg.PizzaShop = false;

		Reg.Serve_Burger = 0;
		Reg.Serve_IceCream = 0;
		Reg.Serve_Pizza = 0;

		Reg.burger_bread = new []{ true, false, false };
		Reg.burger_meat = new []{ true, false, false, false };
		Reg.burger_cheese = new []{ true, false, false };
		Reg.burger_sauce = new []{ true, false, false };
		Reg.burger_vegetable = new []{ true, false, false, false };

		Reg.icecream_cone = new []{ true, false, false };
		Reg.icecream_ice = new []{ true, false, false, false };
		Reg.icecream_syrup = new []{ true, false, false };
		Reg.icecream_topping = new []{ true, false, false, false, false, false };

		Reg.pizza_dough = new []{ true, false, false };
		Reg.pizza_sauce = new []{ true, false, false };
		Reg.pizza_cheese = new []{ true, false, false };
		Reg.pizza_meat = new []{ true, false, false, false, false, false };
		Reg.pizza_veg = new []{ true, false, false, false, false, false };

		save ();
	}
}
