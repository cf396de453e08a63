/// <summary>
/// The player's progress, read and written by GameLib and the scenes. The start values are the
/// first-launch state, the same that GameLib.reset sets.
/// </summary>
public class Reg {

	public static bool BurgerShop = true;
	public static bool IceCreamShop = false;
	public static bool PizzaShop = false;

	public static int Serve_Burger = 0;
	public static int Serve_IceCream = 0;
	public static int Serve_Pizza = 0;

	/// <summary>
	/// One flag per option of a kind, with a different count per kind (bread 3, meat 4, vegetable
	/// 4), and only index 0 true at first launch. The false entries across the five burger arrays
	/// add up to 2+3+2+2+3 = 12, one fewer than the 13 rows of burgerItemIcon. That table's first
	/// row draws an ice cream sprite and its other twelve are burger parts.
	/// </summary>
	public static bool[] burger_bread = new []{ true, false, false };
	public static bool[] burger_meat = new []{ true, false, false, false };
	public static bool[] burger_cheese = new []{ true, false, false };
	public static bool[] burger_sauce = new []{ true, false, false };
	public static bool[] burger_vegetable = new []{ true, false, false, false };

	/// <summary>
	/// Here the false entries add up to 2+3+2+5 = 12, again one fewer than the 13 rows of
	/// iceItemIcon.
	/// </summary>
	public static bool[] icecream_cone = new []{ true, false, false };
	public static bool[] icecream_ice = new []{ true, false, false, false };
	public static bool[] icecream_syrup = new []{ true, false, false };
	public static bool[] icecream_topping = new []{ true, false, false, false, false, false };

	/// <summary>
	/// The false entries add up to 2+2+2+5+5 = 16, exactly the 16 rows of pizzaItemIcon, which has
	/// no extra first row.
	/// </summary>
	public static bool[] pizza_dough = new []{ true, false, false };
	public static bool[] pizza_sauce = new []{ true, false, false };
	public static bool[] pizza_cheese = new []{ true, false, false };
	public static bool[] pizza_meat = new []{ true, false, false, false, false, false };
	public static bool[] pizza_veg = new []{ true, false, false, false, false, false };

	public static bool somethingNew = false;

	/// <summary>
	/// Row for row with GameLib's title lists: the icon sprite of the item and its picture size.
	/// </summary>
	public static string[,] burgerItemIcon = new string[,] {
		{ "Sprite/IceCream/iceCream1", "1" },
		{ "Sprite/Burger/Bread_Top_2", "1" },
		{ "Sprite/Burger/Meat_2", "1" },
		{ "Sprite/Burger/Cheese_2", "1" },
		{ "Sprite/Burger/SauceView_2", "1" },
		{ "Sprite/Burger/Vegetable_2", "2" },
		{ "Sprite/Burger/Bread_Top_3", "1" },
		{ "Sprite/Burger/Meat_3", "1" },
		{ "Sprite/Burger/Cheese_3", "1" },
		{ "Sprite/Burger/SauceView_3", "1" },
		{ "Sprite/Burger/Vegetable_3", "2" },
		{ "Sprite/Burger/Meat_4", "1" },
		{ "Sprite/Burger/Vegetable_4", "2" },
	};

	/// <summary>
	/// The first row draws a pizza sprite. The rest go through cone, ice, syrup and topping with
	/// sprite suffix 2, then suffix 3, then the kinds with more options at suffixes 4 to 6. The
	/// second column is a number held as text, from 0.8 to 2 across the three tables.
	/// </summary>
	public static string[,] iceItemIcon = new string[,] {
		{ "Sprite/Pizza/roti1", "0.8" },
		{ "Sprite/IceCream/cone2", "1" },
		{ "Sprite/IceCream/iceCream2", "1" },
		{ "Sprite/IceCream/sirupBotol2", "1" },
		{ "Sprite/IceCream/topping2", "1" },
		{ "Sprite/IceCream/cone3", "1" },
		{ "Sprite/IceCream/iceCream3", "1" },
		{ "Sprite/IceCream/sirupBotol3", "1" },
		{ "Sprite/IceCream/topping3", "1" },
		{ "Sprite/IceCream/iceCream4", "1" },
		{ "Sprite/IceCream/topping4", "1" },
		{ "Sprite/IceCream/topping5", "1" },
		{ "Sprite/IceCream/topping6", "1" },
	};

	/// <summary>
	/// The cheese rows reuse the burger cheese sprites, and after suffix 3 only meat and vegetable
	/// rows remain, alternating up to suffix 6.
	/// </summary>
	public static string[,] pizzaItemIcon = new string[,] {
		{ "Sprite/Pizza/roti2", "0.8" },
		{ "Sprite/Pizza/Spoon_2", "1" },
		{ "Sprite/Burger/Cheese_2", "1" },
		{ "Sprite/Pizza/PizzaMeat_2", "1.3" },
		{ "Sprite/Pizza/PizzaVeg_2", "1.3" },
		{ "Sprite/Pizza/roti3", "0.8" },
		{ "Sprite/Pizza/Spoon_3", "1" },
		{ "Sprite/Burger/Cheese_3", "1" },
		{ "Sprite/Pizza/PizzaMeat_3", "1.3" },
		{ "Sprite/Pizza/PizzaVeg_3", "1.3" },
		{ "Sprite/Pizza/PizzaMeat_4", "1" },
		{ "Sprite/Pizza/PizzaVeg_4", "1.3" },
		{ "Sprite/Pizza/PizzaMeat_5", "1.3" },
		{ "Sprite/Pizza/PizzaVeg_5", "1.3" },
		{ "Sprite/Pizza/PizzaMeat_6", "1.3" },
		{ "Sprite/Pizza/PizzaVeg_6", "1.3" },
	};
}
