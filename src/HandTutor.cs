using UnityEngine;

/// <summary>
/// The hint hand of a first round: a tap, or a drag gesture when dragTutor is set. The pan and
/// the pizza each have a drag gesture of their own.
/// </summary>
public class HandTutor : MonoBehaviour {

	public bool dragTutor;
	public bool dragMeat;
	public bool itsPizzaScene;
	public Animator handAnim;

	void Start () {
		if (!dragTutor) {
			handAnim.Play ("tap");
		} else if (dragMeat) {
			handAnim.Play ("drag_meat");
		} else if (itsPizzaScene) {
			handAnim.Play ("drag_pizza");
		} else {
			handAnim.Play ("drag");
		}
	}
}
