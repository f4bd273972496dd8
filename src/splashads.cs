/*
 * Waits one second after start, then loads the scene named scene1.
 */
using UnityEngine;

public class splashads : MonoBehaviour {
	
	
	void Start () {
		Invoke ("LoadScene" , 1.0f);
	}
	void LoadScene () {
	
		Application.LoadLevel ("scene1");
	}
	
}
