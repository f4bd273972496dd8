using UnityEngine;

public class playVampiresound : MonoBehaviour {
	
	public AudioClip vampireSound;

	void Start () {
	// Volume scale 2.0 makes this one-shot louder than the source's own volume.
	GetComponent<AudioSource>().PlayOneShot(vampireSound , 2.0f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
