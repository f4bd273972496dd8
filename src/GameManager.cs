/*
 * Runs the in-level HUD and game flow with immediate-mode GUI. Start sizes every button and bar as
 * a fraction of the screen and resets shared state. Update handles a double-press Escape to quit,
 * and OnGUI draws the health bars and pause button, then the pause dialog or the game-over screen.
 * Pausing sets Time.timeScale to 0 and hides a fixed list of named weapon meshes, which resumefunx
 * reverses. Game over starts when the static currentHealth reaches 0 and reloads the level after a
 * delay through StartGameAgain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture pausebg;
    public Texture missionfailbg;

    /// <summary>
    /// Each button has a small rect and a slightly larger, offset one; every OnGUI call copies one
    /// of them into the matching unsuffixed field, using the big one while the pointer is inside
    /// the small one, so the button grows on hover.
    /// </summary>
    Rect smallpauseRect;
	Rect bigpauseRect;
	Rect smallrestartRect;
	Rect bigrestartRect;
	Rect smallresumeRect;
	Rect bigresumeRect;
	Rect smallmenuRect;
	Rect bigmenuRect;
	Rect pauserect;
	Rect restartRect;
	Rect resumeRect;
	Rect menuRect;
    Rect smallgameoverrestartrect;
    Rect biggameoverrestartrect;
    Rect smallgameovermenurect;
    Rect biggameovermenurect;
    Rect gameOverRestartRect;
    Rect gameOverMenuRect;

    public Texture crosshair;
    /// <summary>
    /// Start resets this to INITIAL_HEALTH; OnGUI treats any other value as the health to show and
    /// copies it into currentHealth.
    /// </summary>
    public static float MAX_HEALTH;
    int INITIAL_HEALTH = 1000;
    int btnHealthX;
    int btnHealthY;
    int btnHealthXsec;
    int btnHealthYsec;
    int btnHealthWidth;
    int btnHealthHeight;

    public Texture clockBG;
    public Texture clockFG;

    float newBarWidth;
    /// <summary>
    /// Static fields outlive a level reload, which is why Start resets them; Start also overwrites
    /// this 1000 initializer with 102.
    /// </summary>
    public static float currentHealth = 1000f;
    public static bool GameOver;
    public static bool isPause;
    public GameObject Joystick;
    public GameObject crossaim;
    public GameObject zombies;
    public Texture missionfailtext;
    public Texture reloadingtext;
    bool showad;
    /// <summary>
    /// isQuit, quitcounter and Timer together form the double-Escape quit window that Update
    /// drives.
    /// </summary>
    bool isQuit;
    int quitcounter;
    float Timer;
    public GameObject quitPanel;
	// Use this for initialization
	void Start () {
		// timeScale is global and the flags are static, so a previous pause or game over would
		// otherwise carry into the reloaded level.
		Time.timeScale = 1;
        isPause = false;
        GameOver = false;
        showad = false;
        isQuit = false;
        quitcounter = 0;
        Timer = 0;
        // Both width and height scale with Screen.width, so buttons stay square; the big rect
        // starts 0.005 of the screen further up and left and is 0.01 wider, enlarging the button
        // around roughly the same spot.
        smallpauseRect = new Rect(Screen.width * 0.01f, Screen.height * 0.01f, Screen.width * 0.06f, Screen.width * 0.06f);
		bigpauseRect = new Rect(Screen.width * 0.005f, Screen.height * 0.005f, Screen.width * 0.07f, Screen.width * 0.07f);

		smallrestartRect = new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.width * 0.12f);
		bigrestartRect = new Rect(Screen.width * 0.245f, Screen.height * 0.445f, Screen.width * 0.14f, Screen.width * 0.14f);

		smallresumeRect = new Rect(Screen.width * 0.63f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.width * 0.12f);
		bigresumeRect = new Rect(Screen.width * 0.625f, Screen.height * 0.445f, Screen.width * 0.14f, Screen.width * 0.14f);

		smallmenuRect = new Rect(Screen.width * 0.44f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.width * 0.12f);
		bigmenuRect = new Rect(Screen.width * 0.435f, Screen.height * 0.445f, Screen.width * 0.14f, Screen.width * 0.14f);


        smallgameoverrestartrect = new Rect(Screen.width * 0.57f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.width * 0.12f);
        biggameoverrestartrect = new Rect(Screen.width * 0.565f, Screen.height * 0.445f, Screen.width * 0.14f, Screen.width * 0.14f);

        smallgameovermenurect = new Rect(Screen.width * 0.32f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.width * 0.12f);
        biggameovermenurect = new Rect(Screen.width * 0.315f, Screen.height * 0.445f, Screen.width * 0.14f, Screen.width * 0.14f);


        // These metrics scale with Screen.height and are truncated to ints; a 1080-pixel-high
        // screen gives width 361, height 46, x 270, y 21 and second-bar x 1220.
        btnHealthWidth = (int)(Screen.height * 0.3345f);
        btnHealthHeight = (int)(Screen.height * 0.043f);
        btnHealthX = (int)(Screen.height * 0.25f);
        btnHealthY = (int)(Screen.height * 0.020f);

        btnHealthXsec = (int)(Screen.height * 1.13);
        btnHealthYsec = (int)(Screen.height * 0.020);
        zombies.SetActive(true);
        MAX_HEALTH = INITIAL_HEALTH;
		currentHealth = 102;
        // Any stored value other than the string "False", including a missing key, leaves music
        // and sound on.
        if (PlayerPrefs.GetString("MusicOn") != "False") GetComponent<AudioSource>().Play();
        AudioListener.volume = PlayerPrefs.GetString("SoundOn") == "False" ? 0 : 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
        // The first press shows quitPanel and starts the timer; a second press while Timer is at
        // most 2 quits. Presses are ignored once the game is over.
        if (Input.GetKeyDown(KeyCode.Escape) && !GameOver)
        {
            isQuit = true;
            quitcounter++;
            quitPanel.SetActive(true);
            if (Timer <= 2 && quitcounter == 2)
            {
                Application.Quit();
            }
        }
        if (isQuit)
        {
            // Time.deltaTime is scaled, so while paused (timeScale 0) the timer stops and the
            // panel stays up until play resumes.
            Timer += Time.deltaTime;
        }
        // The panel hides after 1.5 s, but the window stays open until 2 s, so a second press in
        // between still quits.
        if (Timer > 1.5f)
        {
            quitPanel.SetActive(false);
        }
        // Past 2 s the count restarts, so the next press counts as a first press again.
        if (Timer > 2)
        {
            isQuit = false;
            Timer = 0;
            quitcounter = 0;
        }

}

    void OnGUI()
	{
		
		pauserect = smallpauseRect;
		if(smallpauseRect.Contains(Event.current.mousePosition))
		{	
			pauserect = bigpauseRect;
		}

		restartRect = smallrestartRect;
		if(smallrestartRect.Contains(Event.current.mousePosition))
		{
			restartRect = bigrestartRect;
		}

		resumeRect = smallresumeRect;
		if(smallresumeRect.Contains(Event.current.mousePosition))
		{
			resumeRect = bigresumeRect;
		}

		menuRect = smallmenuRect;
		if(smallmenuRect.Contains(Event.current.mousePosition))
        {
            menuRect = bigmenuRect;
        }

        gameOverMenuRect = smallgameovermenurect;
        if (smallgameovermenurect.Contains(Event.current.mousePosition))
        {
            gameOverMenuRect = biggameovermenurect;
        }

        gameOverRestartRect = smallgameoverrestartrect;
        if (smallgameoverrestartrect.Contains(Event.current.mousePosition))
        {
            gameOverRestartRect = biggameoverrestartrect;
        }

        if (!isPause && !GameOver)
        {
            // With MAX_HEALTH still 1000, the fill is currentHealth/100 of the width divided by
            // 1.23, so the 102 from Start gives 1.02 × 361 / 1.23 ≈ 299 pixels on a 1080-high
            // screen. Any other MAX_HEALTH replaces currentHealth and divides by 1000 instead, so
            // 500 gives about 147.
            if (MAX_HEALTH == INITIAL_HEALTH)
            {
                newBarWidth = (currentHealth / 100) * btnHealthWidth / 1.23f;
            }
            else
            {
                currentHealth = MAX_HEALTH;
                newBarWidth = (currentHealth / INITIAL_HEALTH) * btnHealthWidth / 1.23f;
            }

            // Two identical bars are drawn, at btnHealthX and btnHealthXsec, both showing the same
            // fill.
            GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);
            GUI.DrawTexture(new Rect(btnHealthXsec, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);

            // When MAX_HEALTH is not positive, the fill is skipped and only the backgrounds are
            // drawn.
            if (MAX_HEALTH > 0)
            {
                GUI.DrawTexture(new Rect(Screen.height * 0.299f, btnHealthY + btnHealthY * 1.8f, newBarWidth, btnHealthHeight - btnHealthHeight * 1.6f), clockFG);
                GUI.DrawTexture(new Rect(Screen.height * 1.18f, btnHealthY + btnHealthY * 1.8f, newBarWidth, btnHealthHeight - btnHealthHeight * 1.6f), clockFG);
            }

            // The pause button is only offered while playing; setting timeScale to 0 freezes
            // everything driven by scaled time.
            if (GUI.Button(pauserect, string.Empty, guiSkin.customStyles[0]))
            {
                isPause = true;
                Time.timeScale = 0;
            }
        }

        
        if (isPause)
        {
            // This runs on every OnGUI call while paused. Each listed name must exist in the
            // scene, because GameObject.Find returns null for a missing one and GetComponent would
            // then throw.
            AudioListener.volume = 0;
            GameObject.Find("polySurface24").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("Hammer").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GunBody").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("Magazine").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("polySurface25").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("polySurface8").GetComponent<SkinnedMeshRenderer>().enabled = false;
            GameObject.Find("polySurface9").GetComponent<SkinnedMeshRenderer>().enabled = false;
            crossaim.SetActive(false);

            DrawPauseDialog();

        }
        // Health of 0 or less ends the game. OnGUI runs several times per frame, so this block and
        // the Invoke inside DrawGameOverTexture repeat on each call until the reload.
        if (currentHealth <= 0)
        {
            print("GameOver");

            // Setting GameOver also stops the health bars, the pause button and Escape handling.
            GameOver = true;
            crossaim.SetActive(false);
            GameObject.Find("polySurface24").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("Hammer").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GunBody").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("Magazine").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("polySurface25").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("polySurface8").GetComponent<SkinnedMeshRenderer>().enabled = false;
            GameObject.Find("polySurface9").GetComponent<SkinnedMeshRenderer>().enabled = false;

            DrawGameOverTexture();
            AudioListener.volume = 0;

        
    }

    }

    /// <summary>
    /// Undoes the pause hiding and restores audio from PlayerPrefs, but leaves Time.timeScale to
    /// the caller, which sets it to 1 first.
    /// </summary>
    void resumefunx()
    {
        isPause = false;
        crossaim.SetActive(true);
        GameObject.Find("polySurface24").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("Hammer").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("GunBody").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("Magazine").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("polySurface25").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("polySurface8").GetComponent<SkinnedMeshRenderer>().enabled = true;
        GameObject.Find("polySurface9").GetComponent<SkinnedMeshRenderer>().enabled = true;
        if (PlayerPrefs.GetString("MusicOn") != "False") GetComponent<AudioSource>().Play();
        AudioListener.volume = PlayerPrefs.GetString("SoundOn") == "False" ? 0 : 1.0f;
    }

	void DrawPauseDialog()
	{
        // Centers a background 0.6 of the screen width wide, with its height in a 712:422 ratio;
        // on 1920×1080 that is 1152 × about 683 placed at (384, about 199).
        GUI.DrawTexture(new Rect((Screen.width - Screen.width * 0.6f) / 2, (Screen.height - Screen.width * 0.6f*422/712) / 2, Screen.width * 0.6f, Screen.width * 0.6f*422/712), pausebg);

        if (GUI.Button(resumeRect, string.Empty, guiSkin.customStyles[3]))
		{
			// timeScale is global and would stay at 0 after a level load, so each button restores
			// it before acting.
			Time.timeScale = 1;
			resumefunx();
		}

		if(GUI.Button(menuRect, string.Empty, guiSkin.customStyles[2]))
		{
			Time.timeScale = 1;
			Application.LoadLevel("MainMenu");
		}

		if(GUI.Button(restartRect, string.Empty, guiSkin.customStyles[1]))
		{
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel);
		}

	}

    void DrawGameOverTexture()
    {
 
        // Each message is drawn twice, at 0.08 and 0.58 of the width, like the two health bars.
        // Heights keep 380:43 and 313:54 ratios, so on a 1920-wide screen the first is 576 × about
        // 65.
        GUI.DrawTexture(new Rect(Screen.width * 0.08f, Screen.height * 0.25f, Screen.width * 0.3f, Screen.width * 0.3f * 43 / 380), missionfailtext);
        GUI.DrawTexture(new Rect(Screen.width * 0.58f, Screen.height * 0.25f, Screen.width * 0.3f, Screen.width * 0.3f * 43 / 380), missionfailtext);

        GUI.DrawTexture(new Rect(Screen.width * 0.08f, Screen.height * 0.45f, Screen.width * 0.3f, Screen.width * 0.3f * 54 / 313), reloadingtext);
        GUI.DrawTexture(new Rect(Screen.width * 0.58f, Screen.height * 0.45f, Screen.width * 0.3f, Screen.width * 0.3f * 54 / 313), reloadingtext);
        // Invoke finds the method by its string name, so renaming StartGameAgain silently stops
        // the reload; the earliest scheduled call to fire replaces the scene.
        Invoke("StartGameAgain", 3);
    }


    /// <summary>
    /// Reloads the current level by name, after which Start resets the static state and health.
    /// </summary>
    void StartGameAgain()
    {
        
        Application.LoadLevel(Application.loadedLevelName);
    }

}
