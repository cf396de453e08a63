using UnityEngine;

/// <summary>
/// The street: one button a shop, and customers walking by. The ice cream and pizza shops stay
/// locked until GameLib.checkReward opens them.
/// </summary>
public class MainScene : MonoBehaviour {

	public GameObject iceLock;
	public GameObject pizzaLock;
	public Chara[] charaArr;

	void Start () {
		iceLock.SetActive (!Reg.IceCreamShop);
		pizzaLock.SetActive (!Reg.PizzaShop);

		for (int i = 0; i < charaArr.Length; i++) {
			StartCoroutine (charaArr [i].letsMove ());
		}
	}

	/// <summary>
	/// shopName is the scene of the shop: "burger", "icecream" or "pizza". A locked shop ignores
	/// the press.
	/// </summary>
	public void openShop (string shopName) {
		if ((shopName == "burger" && !Reg.BurgerShop) || (shopName == "icecream" && !Reg.IceCreamShop) || (shopName == "pizza" && !Reg.PizzaShop)) {
			return;
		}
		Soundmanager.instance.playSFX ("sfx_button");
		SceneSwitchR.To (shopName, GameLib.countingAds ());
	}
}
