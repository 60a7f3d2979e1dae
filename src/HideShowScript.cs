/*
 * Switches this component's GameObject off and on through the public Hide and Show calls.
 */
using UnityEngine;

public class HideShowScript : MonoBehaviour {


    

	public void Hide() {
		gameObject.SetActive (false);
	}

    void OnEnable() {
    }

	public void Show() {
		gameObject.SetActive (true);
	}
}
