using UnityEngine;

public class ControlTimeScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Zero halts scaled time; Update still runs but deltaTime becomes zero.
	/// </summary>
	public void StopTime() {
		Time.timeScale = 0;
	}

	public void ResumeTime() {
		Time.timeScale = 1;
	}
}
