using UnityEngine;

public class HideBannerOnFirstLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// AdmobManager.Instance must exist before this Start runs.
		AdmobManager.Instance.HideBanner ();
	}
	
	
}
