/*
 * Lets UI events or other scripts deactivate and reactivate this component's own GameObject.
 */
using UnityEngine;

public class HideShowObject : MonoBehaviour {


	public void Hide() {
		gameObject.SetActive (false);
	}

	public void Show() {
		gameObject.SetActive (true);
	}
}
