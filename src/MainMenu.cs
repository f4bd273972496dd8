/*
 * Draws the main menu with immediate-mode GUI: a background, title art, a pulsing play button,
 * sound and music toggles, a more-games button and a share button, plus a quit dialog, help screen
 * and black overlay that take over when their flags are set. Start sizes every button from the
 * screen dimensions and normalizes the stored SoundOn and MusicOn preferences. Update applies the
 * music preference to the global listener volume, handles Escape and runs the timer that pulses
 * the play button. OnGUI reads the same flags and preferences on every GUI event to decide what to
 * draw, and pressing play shows the device activity indicator and loads scene1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
    public Texture texTitle; 
   	public Texture DialogueQuit;
	public GUISkin mySkin;
	bool isQuit;
    bool help_window;
	public Texture helpScreen;
	public static bool showtex=false;
	
	public Texture bg_wall;

	public GameObject AudioListenerObj;

	// small = actual GUI size
	// big = scaled up GUI size when pressed
   	Rect smallplayRect;
   	Rect bigplayRect;
   	Rect bighelpRect;
   	Rect smallmoregameRect;
   	Rect bigmoregameRect;
   	Rect smallshareRect;
   	Rect bigshareRect;
   	Rect smallsoundonRect;
   	Rect bigsoundonRect;
   	Rect smallsoundoffRect;
   	Rect bigsoundoffRect;
   	Rect smallbackRect;
   	Rect bigbackRect;
	
   	Rect smallyesRect;
   	Rect bigyesRect;
   	Rect smallnoRect;
   	Rect bignoRect;

	/// <summary>
	/// Kept as fields, but OnGUI reassigns both on every call from their small or big variant.
	/// </summary>
	Rect yesRect;
	Rect noRect;

	Rect smallmusicon;
	Rect bigmusicon;
	Rect smallmusicoff;
	Rect bigmusicoff;

	Rect musiconRect;
	Rect musicoffRect;

	/// <summary>
	/// Counts down in Update from 2; together with reset and reset1 it switches istry on and off.
	/// </summary>
	private float myTimer;
	/// <summary>
	/// Chooses how the play button is drawn: true uses the hover-dependent playRect, false forces
	/// bigplayRect, so switching it makes the button pulse.
	/// </summary>
	private bool istry;
    public bool isBgshow;
	public Texture blackimage;
	public Texture okTex;
	private bool showTex;

	/// <summary>
	/// Static and reset in Start; while true, OnGUI hides the main menu buttons, and the overlay's
	/// button clears it again.
	/// </summary>
	public static bool isPlay;
	public Texture vrImage;

	public GameObject MenuAudio;

	public Texture screenBg;

   	//Start is called before the first frame update.
    void Start() 
    {
		// Sizes are fractions of the screen, so the layout scales with resolution; the height is
		// the width times 121/333, keeping the art's aspect ratio. At 1000 px wide the button is
		// 190 by about 69 px.
		smallplayRect = new Rect(Screen.width * .75f, Screen.height * .72f, Screen.width * .19f, Screen.width * .19f * 121f / 333f);
    	// The big rect starts .005 of the screen further left and up and is wider, so swapping it
    	// in makes the button seem to grow around the same spot.
    	bigplayRect = new Rect(Screen.width * .745f, Screen.height * .715f, Screen.width * .21f, Screen.width * .21f * 121f / 333f);

		smallmoregameRect = new Rect(Screen.width * .05f, Screen.height * .48f, Screen.width * .17f, Screen.width * .17f * 90f / 300);
		bigmoregameRect = new Rect(Screen.width * .045f, Screen.height * .475f, Screen.width * .19f, Screen.width * .19f * 90f / 300f);
		
		smallshareRect = new Rect(Screen.width * .05f, Screen.height * .61f, Screen.width * .17f, Screen.width * .17f * 90f / 300);
		bigshareRect = new Rect(Screen.width * .045f, Screen.height * .605f, Screen.width * .19f, Screen.width * .19f * 90f / 300f);
		
		// Sound on and off share one rectangle because OnGUI draws only one of them, chosen by the
		// SoundOn preference; the music pair at .9 works the same way.
		smallsoundonRect = new Rect(Screen.width * .8f, Screen.height * .05f, Screen.width * .07f, Screen.width * .07f);
		bigsoundonRect = new Rect(Screen.width * .795f, Screen.height * .045f, Screen.width * .09f, Screen.width * .09f);
		
		smallsoundoffRect = new Rect(Screen.width * .8f, Screen.height * .05f, Screen.width * .07f, Screen.width * .07f);
		bigsoundoffRect = new Rect(Screen.width * .795f, Screen.height * .045f, Screen.width * .09f, Screen.width * .09f);

		smallmusicon = new Rect(Screen.width * .9f, Screen.height * .05f, Screen.width * .07f, Screen.width * .07f);
		bigmusicon = new Rect(Screen.width * .895f, Screen.height * .045f, Screen.width * .09f, Screen.width * .09f);
		
		smallmusicoff = new Rect(Screen.width * .9f, Screen.height * .05f, Screen.width * .07f, Screen.width * .07f);
		bigmusicoff = new Rect(Screen.width * .895f, Screen.height * .045f, Screen.width * .09f, Screen.width * .09f);

		// Yes and no sit on one row, .22 of the screen height below the top of a box .35 of the
		// width wide with a 422/712 aspect. At 1000 by 600: (600 - 207.4) / 2 + 132 ≈ 328 px down,
		// yes at x = 360 and no at x = 550, each 90 px square.
		smallyesRect = new Rect(Screen.width * .25f + Screen.width * .11f, ((Screen.height - Screen.width * .35f * 422 / 712) / 2) + Screen.height * .22f, Screen.width * .09f, Screen.width * .09f);
		bigyesRect = new Rect(Screen.width * .25f + Screen.width * .11f - Screen.width * .01f, ((Screen.height - Screen.width * .35f * 422 / 712) / 2) + Screen.height * .22f - Screen.height * .01f, Screen.width * .11f, Screen.width * .11f);
		
		smallnoRect = new Rect(Screen.width * .65f - Screen.width * .1f, ((Screen.height - Screen.width * .35f * 422 / 712) / 2) + Screen.height * .22f, Screen.width * .09f, Screen.width * .09f);
		bignoRect = new Rect(Screen.width * .65f - Screen.width * .1f - Screen.width * .01f, ((Screen.height - Screen.width * .35f * 422 / 712) / 2) + Screen.height * .22f - Screen.height * .01f, Screen.width * .11f, Screen.width * .11f);

		// Time.deltaTime is scaled by timeScale, so setting it to 1 lets the pulse timer in Update
		// count down at normal speed.
		Time.timeScale = 1;

		isQuit = false;
        help_window = false;

		istry = false;
		showTex = false;
		// Starting at 2 leaves half a second before Update first pushes the timer below 1.5 and
		// the pulse begins.
		myTimer = 2f;

		// Only the exact string False keeps sound off; a missing key or any other value is
		// rewritten as True, so sound defaults to on.
		if (PlayerPrefs.GetString("SoundOn") == "False") {
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save ();
		} else {
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save ();
		}

		// Same normalization for music; the checks below then start or stop this object's
		// AudioSource to match.
		if (PlayerPrefs.GetString("MusicOn") == "False") {
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
		} else {
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
		}
		
		if (PlayerPrefs.GetString("MusicOn") == "True") {
			GetComponent <AudioSource>().Play ();
		}

		if (PlayerPrefs.GetString("MusicOn") == "False") {
			GetComponent <AudioSource>().Stop ();
		}
		
		isPlay = false;

		showtex = false;

        isBgshow = false;
    }
    
    
    // Update is called once per frame
    void Update()
    {
		// Setting AudioListener.volume to 0 silences everything heard through the listener, not
		// only this menu's music; it is reapplied every frame, so a toggle in OnGUI takes effect
		// on the next frame.
		if (PlayerPrefs.GetString("MusicOn") == "True") {
			AudioListener.volume = 1;
		}
		
		if (PlayerPrefs.GetString("MusicOn") == "False") {
			AudioListener.volume = 0;
		}

        // Escape closes the topmost layer first: help, then the black overlay, and only when
        // neither is open does it show or hide the quit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (help_window)
            {
                help_window = false;
            }
            else if (isBgshow)
            {
                isBgshow = false;
            }
            else
            {
                //enable pop-up
                isQuit = !isQuit;
            }
        }

		// From 2 the timer needs 0.5 s to cross 1.5; reset1 then clears istry on each frame and
		// schedules reset 0.5 s later, which sets istry and refills the timer, so istry spends
		// roughly half a second false and half a second true in turn.
		myTimer -= Time.deltaTime;
		if (myTimer < 1.5f) {
			Invoke ("reset1", 0f);
		}
    }

	void reset () {
		istry = true;
		myTimer = 2f;
	}

	/// <summary>
	/// Invoked by name from Update, and it invokes reset by name, so renaming either method
	/// silently stops the pulse.
	/// </summary>
	void reset1 () {
		istry = false;
		Invoke ("reset", .5f);
	}

    //OnGUI is called for rendering and handling GUI events.
    void OnGUI() 
    {
		// Buttons below select styles from mySkin.customStyles by index, up to 18, so the assigned
		// skin must contain that many custom styles.
		GUI.skin = mySkin;
    	
		// The hover test uses the small rect, so a pointer that is only in the enlarged margin
		// does not count as hovering.
		Rect playRect = smallplayRect;
    	if (smallplayRect.Contains (Event.current.mousePosition)) {
    		playRect = bigplayRect;
    	}

		Rect moregameRect = smallmoregameRect;
		if (smallmoregameRect.Contains (Event.current.mousePosition)) {
			moregameRect = bigmoregameRect;
		}
		
		Rect shareRect = smallshareRect;
		if (smallshareRect.Contains (Event.current.mousePosition)) {
			shareRect = bigshareRect;
		}
		
		Rect soundonRect = smallsoundonRect;
		if (smallsoundonRect.Contains (Event.current.mousePosition)) {
			soundonRect = bigsoundonRect;
		}
		
		Rect soundoffRect = smallsoundoffRect;
		if (smallsoundoffRect.Contains (Event.current.mousePosition)) {
			soundoffRect = bigsoundoffRect;
		}

		Rect musiconBtnRect = smallmusicon;
		if (smallmusicon.Contains (Event.current.mousePosition)) {
			musiconBtnRect = bigmusicon;
		}
		
		Rect musicoffBtnRect = smallmusicoff;
		if (smallmusicoff.Contains (Event.current.mousePosition)) {
			musicoffBtnRect = bigmusicoff;
		}

		yesRect = smallyesRect;
		if (smallyesRect.Contains (Event.current.mousePosition)) {
			yesRect = bigyesRect;
		}
		
		noRect = smallnoRect;
		if (smallnoRect.Contains (Event.current.mousePosition)) {
			noRect = bignoRect;
		}

		// Immediate-mode GUI paints in call order, so the background goes first and everything
		// after it appears on top.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_wall);

		GUI.DrawTexture(new Rect((Screen.width*.27f), Screen.height*.03f, Screen.width*.08f, Screen.width*.08f*154f/197f), vrImage);

        GUI.DrawTexture(new Rect((Screen.width * .01f), Screen.height * .05f, Screen.width * .4f, Screen.width * .4f * 130f / 364f), texTitle);
        
        // While isQuit is true only the dialog and its two buttons are drawn, so no menu button
        // can be clicked.
        if(isQuit == true)
        {
            GUI.DrawTexture(new Rect((Screen.width-Screen.width*.5f)/2, (Screen.height-Screen.width*.5f*422/712)/2, Screen.width*.5f, Screen.width*.5f*422/712), DialogueQuit);
            if (GUI.Button (yesRect, "", mySkin.customStyles[11]))
            {
                Application.Quit();
            }
            if (GUI.Button (noRect, "", mySkin.customStyles[12]))
            {
                isQuit = false;
            }
        }
        else
        {
			// Menu buttons appear only while play has not been pressed and the overlay is hidden;
			// an open help screen hides them as well.
			if (!isPlay && !isBgshow) {

                if (!help_window)
                {

                    // With istry false the button is drawn at bigplayRect whatever the pointer
                    // does; this, with the timer, produces the pulse.
                    if (istry)
                    {
                        if (GUI.Button(playRect, "", mySkin.customStyles[4]))
                        {
                            // isPlay hides the menu buttons from the next GUI event on, while Load
                            // shows the spinner before scene1 is requested.
                            isPlay = true;
                            Load();
                            Application.LoadLevel("scene1");
                        }
                    }
                    else if (!istry)
                    {
                        if (GUI.Button(bigplayRect, "", mySkin.customStyles[4]))
                        {
                            isPlay = true;
                            Load();
                            Application.LoadLevel("scene1");
                        }
                    }

                    // sound on and off button
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        // The drawn button reflects the stored state; clicking it flips SoundOn
                        // and saves immediately.
                        if (GUI.Button(soundonRect, "", mySkin.customStyles[9]))
                        {
                            PlayerPrefs.SetString("SoundOn", "False");
                            PlayerPrefs.Save();
                        }
                    }
                    else if (GUI.Button(soundoffRect, "", mySkin.customStyles[10]))
                    {
                        PlayerPrefs.SetString("SoundOn", "True");
                        PlayerPrefs.Save();
                    }

                    // Music on and off button

                    if (PlayerPrefs.GetString("MusicOn") == "True")
                    {
                        // Music stops or starts at once; the listener volume follows from the
                        // saved preference on the next Update.
                        if (GUI.Button(musiconBtnRect, "", mySkin.customStyles[7]))
                        {
                            GetComponent<AudioSource>().Stop();
                            PlayerPrefs.SetString("MusicOn", "False");
                            PlayerPrefs.Save();
                        }
                    }
                    else if (GUI.Button(musicoffBtnRect, "", mySkin.customStyles[8]))
                    {
                        GetComponent<AudioSource>().Play();
                        PlayerPrefs.SetString("MusicOn", "True");
                        PlayerPrefs.Save();
                    }

                    // more game button
                    if (GUI.Button(moregameRect, "", mySkin.customStyles[5]))
                    {
                        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                    }

                    // share button
                    if (GUI.Button(shareRect, "", mySkin.customStyles[6]))
                    {
                    }
                    

                }

                if (help_window)
                {
                    // A full-screen button in style 15 over the help image lets a tap anywhere
                    // close it.
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpScreen);
                    if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", mySkin.customStyles[15]))
                    {
                        help_window = false;
                    }
                }

            }

            // This sits outside the check on isPlay, so the overlay draws even after play was
            // pressed; its button clears both flags and brings the menu back.
            if (isBgshow) {
                GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width, Screen.height), blackimage);
				if (GUI.Button (new Rect(Screen.width * .8f, Screen.height * .68f, Screen.width * .09f, Screen.width * .09f), "", mySkin.customStyles[18])) {
					isPlay = false;
					isBgshow = false;
				}
            }
        }
    }
        
        
    private void LoadLevel() 
    {
        Application.LoadLevel("scene1");
    }

    void Load (){
		// Sets the large Android indicator style, then shows the platform's loading spinner;
		// nothing in this class stops it.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator(); 
    }
}
