using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end popup of a round. The scene sets note, titleIcon and currentScene; the "Get Item Popup"
/// also shows the item that GameLib.checkReward unlocked last.
/// </summary>
public class GameOver : MonoBehaviour {

	public Text note;
	public Image titleIcon;
	public string currentScene = string.Empty;

	public Image newItemIcon;
	public Text newItemName;

	GameObject listPopup;

	void Start () {
		if (newItemIcon != null) {
			float size = float.Parse (GameLib.usePicSize, CultureInfo.InvariantCulture);
			newItemIcon.sprite = Resources.Load<Sprite> (GameLib.currentIcon);
			newItemIcon.transform.localScale = new Vector3 (size, size);
			newItemName.text = GameLib.currentNewItem;
		}
	}

	public void goHome () {
		Soundmanager.instance.playSFX ("sfx_button");
		SceneSwitchR.To ("MainScene", GameLib.countingAds ());
	}

	public void playAgain () {
		Soundmanager.instance.playSFX ("sfx_button");
		SceneSwitchR.To (currentScene, GameLib.countingAds ());
	}

	/// <summary>
	/// The popup hides while the list is open; the list's close shows it again.
	/// </summary>
	public void showList () {
		Soundmanager.instance.playSFX ("sfx_button");
		listPopup = Instantiate (Resources.Load<GameObject> ("Prefabs/UI/Itemlist Popup"));
		listPopup.GetComponent<ListPopup> ().popupParent = this;
		listPopup.transform.SetParent (transform.parent);
		listPopup.transform.localScale = new Vector3 (1, 1);
		listPopup.transform.localPosition = new Vector3 (0, 0);
		gameObject.SetActive (false);
	}
}
