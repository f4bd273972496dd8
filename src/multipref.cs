/*
 * Reads the DualMode preference once at start: "True" shows the multiplayer rig, "False" shows the
 * single-player rig with the joystick, and any other value changes nothing.
 */
using UnityEngine;

public class multipref : MonoBehaviour {
	
	public GameObject multiplayerfps;
	public GameObject singleplayerfps;
    public GameObject Joystick;
	
	void Start () {
	
		if(PlayerPrefs.GetString("DualMode") == "True")
		{
            Joystick.SetActive(false);
			multiplayerfps.SetActive(true);
			singleplayerfps.SetActive(false);

		}
		else if(PlayerPrefs.GetString("DualMode") == "False")
		{
            Joystick.SetActive(true);
			multiplayerfps.SetActive(false);
			singleplayerfps.SetActive(true);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
