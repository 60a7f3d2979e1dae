/*
 * Provides a single Hide call that deactivates this component's GameObject.
 */
using UnityEngine;

public class EffectOneTime : MonoBehaviour {

	public void Hide() {
		gameObject.SetActive(false);
	}
}
