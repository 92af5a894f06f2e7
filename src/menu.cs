/*
 * Runs a Unity main menu drawn with the immediate-mode GUI, where the string field currentScreen
 * picks which of six screens (ads, menu, controls, settings, level, benchmark) OnGUI draws each
 * frame, and buttons and coroutines change it. Start runs as a coroutine: it sizes fonts, loads
 * progress, starts the score report, shows ads for seven seconds, then loads or seeds stored
 * settings before switching to the menu. Settings live in PlayerPrefs, and most settings buttons
 * change a field, apply it to the scene and write it back at once. PLAY runs Adds, which ends on
 * the level screen, and the level buttons load a scene through SLoadLevel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menu : MonoBehaviour {

    /// <summary>
    /// Highest level reached, read from the "level" key; the level screen enables button n when
    /// this is at least n-1, so 0 enables only level 1.
    /// </summary>
    public int level = 0;
    /// <summary>
    /// Button width and height, recomputed at the start of every OnGUI call so the layout follows
    /// resolution changes.
    /// </summary>
    public int button_x;
    public int button_y;
    /// <summary>
    /// OnGUI draws only the screen whose name matches here, so any other value draws nothing.
    /// </summary>
    public string currentScreen = "menu";
    /// <summary>
    /// Camera far clip distance in metres, kept in the "cam_distance" key; the settings button
    /// cycles it through 20 to 60 in steps of 10.
    /// </summary>
    public int cam_distance;
    public int m_level = 0;
    public int m_controls = 0;
    /// <summary>
    /// Fog level 0, 1 or 2, kept in the "m_fog" key; 2 shows all three dust storms, 1 only the
    /// third, 0 none.
    /// </summary>
    public int m_fog = 1;
    /// <summary>
    /// 1 for day and -1 for night, as the Day and Night buttons set it.
    /// </summary>
    public int m_sun = 1;
    public GameObject fog;
    public GameObject fog2;
    public GameObject fog3;
    public GameObject sun;
    public GameObject camera;
    public int menu_x;
    public int menu_y;
    /// <summary>
    /// Core count read in Start; a single-core device gets a shorter view distance and fog level 2.
    /// </summary>
    public int cpu;
    public GameObject Ads1_prefab;
    public int menu_level = 1;
    public int cooling;
    public int fps;
    /// <summary>
    /// Set by Start to 1 on a handheld device, otherwise 0.
    /// </summary>
    public int android;
    /// <summary>
    /// Current input scheme, "touch" or "keyboardMouse", mirrored in the "Input" key.
    /// </summary>
    public string Input;
    public Material dayMaterial;
    public Material nightMaterial;
    public GUIStyle Menu_Button;
    public GUIStyle Menu_Button2;
    public GUIStyle BLUE_Button;
    public GUIStyle Menu_adds;
    /// <summary>
    /// The font actually used; Fonts copies one of the sized fonts below into it by screen width.
    /// </summary>
    public Font Font_Size;
    public Font Font_Size12;
    public Font Font_Size18;
    public Font Font_Size26;
    public Font Font_Size36;
    public Font Font_Size44;
    public Font Font_Size52;

    public IEnumerator Start() {
        Fonts();
        // The stored progress is loaded before the score report starts, which sends it.
        level = PlayerPrefs.GetInt("level");
        StartCoroutine(SendScore());
        currentScreen = "adds";
        AdvertisementHandler.EnableAds();
        // While these waits run, currentScreen is "adds", so OnGUI shows the loading button and
        // the ad close button instead of the menu.
        yield return new WaitForSeconds(7);
        AdvertisementHandler.HideAds();
        yield return new WaitForSeconds(1);
        // The device's default input is stored only when nothing is, so a choice made in settings
        // survives a restart.
        if (SystemInfo.deviceType == DeviceType.Handheld) {
            if (!PlayerPrefs.HasKey("Input")) PlayerPrefs.SetString("Input", "touch");
            android = 1;
        } else {
            if (!PlayerPrefs.HasKey("Input")) PlayerPrefs.SetString("Input", "keyboardMouse");
            android = 0;
        }
        Input = PlayerPrefs.GetString("Input");
        cpu = SystemInfo.processorCount;
        currentScreen = "menu";
        m_sun = PlayerPrefs.GetInt("m_sun");
        // A missing key reads as 0 and becomes day; -1 for night passes this check, so a night
        // choice is kept.
        if (m_sun == 0 || m_sun > 1) {
            m_sun = 1;
            PlayerPrefs.SetInt("m_sun", 1);
        }
        // The dust storm objects are found by scene name here and used by the fog button in
        // settings.
        fog = GameObject.Find("Dust Storm");
        fog2 = GameObject.Find("Dust Storm2");
        fog3 = GameObject.Find("Dust Storm3");
        fps = PlayerPrefs.GetInt("fps");
        cooling = PlayerPrefs.GetInt("cooling");
        cam_distance = PlayerPrefs.GetInt("cam_distance");
        // A missing key reads as 0, so the first run gets 60.
        if (cam_distance < 12) {
            cam_distance = 60;
            PlayerPrefs.SetInt("cam_distance", cam_distance);
        }
        // This override runs on every launch on a single-core device, replacing stored distance
        // and fog.
        if (cpu == 1) {
            cam_distance = 30;
            PlayerPrefs.SetInt("cam_distance", cam_distance);
            PlayerPrefs.SetInt("m_fog", 2);
        }
        // Read after the single-core override so it picks up the forced 2; a missing key gives 1.
        m_fog = PlayerPrefs.GetInt("m_fog", 1);
    }

    /// <summary>
    /// PLAY handler: shows an ad for 15 seconds with a second's pause either side, then opens the
    /// level screen.
    /// </summary>
    public virtual IEnumerator Adds() {
        currentScreen = "adds";
        yield return new WaitForSeconds(1);
        AdvertisementHandler.ShowAds();
        yield return new WaitForSeconds(15);
        AdvertisementHandler.HideAds();
        yield return new WaitForSeconds(1);
        currentScreen = "level";
    }

    /// <summary>
    /// The width ranges do not overlap, so exactly one size is chosen; for example a width of 1024
    /// falls in 960 to 1080 and gets the 44 font. The three text objects named below must exist in
    /// the scene.
    /// </summary>
    public virtual void Fonts() {
        if (Screen.width > 1080) Font_Size = Font_Size52;
        if (Screen.width > 960 && Screen.width <= 1080) Font_Size = Font_Size44;
        if (Screen.width > 800 && Screen.width <= 960) Font_Size = Font_Size36;
        if (Screen.width > 480 && Screen.width <= 800) Font_Size = Font_Size26;
        if (Screen.width > 320 && Screen.width <= 480) Font_Size = Font_Size18;
        if (Screen.width <= 320) Font_Size = Font_Size12;
        GameObject.Find("GUI_Dev_Name").guiText.font = Font_Size;
        GameObject.Find("GUI_FPS").guiText.font = Font_Size;
        GameObject.Find("GUI_Speed").guiText.font = Font_Size;
        Menu_Button.font = Font_Size;
        Menu_Button2.font = Font_Size;
    }

    /// <summary>
    /// Turns ads off and waits one second before loading the scene with the given build index.
    /// </summary>
    public virtual IEnumerator SLoadLevel(int SLevel) {
        AdvertisementHandler.DisableAds();
        yield return new WaitForSeconds(1);
        Application.LoadLevel(SLevel);
    }

    public virtual void OnGUI() {
        // For a 1280x720 screen: button_x 284, button_y 102, menu_x 640-142 = 498, menu_y 360-306
        // = 54.
        button_x = (int)(Screen.width / 4.5f);
        button_y = Screen.height / 7;
        menu_x = Screen.width / 2 - button_x / 2;
        menu_y = Screen.height / 2 - button_y * 3;
        if (currentScreen == "adds") {
            // Drawn as a button only for its style; the click result is ignored.
            GUI.Button(new Rect(Screen.width * 40 / 100, Screen.height * 30 / 100, Screen.width * 20 / 100, Screen.width * 10 / 100), "LOADING...", Menu_Button2);
            // A tiny button in the top-right corner, 2% wide and 4% high, that turns ads off.
            if (GUI.Button(new Rect(Screen.width * 98 / 100, Screen.height * 0 / 100, Screen.width * 2 / 100, Screen.height * 4 / 100), string.Empty, Menu_adds)) AdvertisementHandler.DisableAds();
        }
        if (currentScreen == "menu") {
            // Positions are percentages of the screen; button height is 10% of the width, so
            // buttons keep their proportions.
            if (GUI.Button(new Rect(Screen.width * 40 / 100, Screen.height * 10 / 100, Screen.width * 20 / 100, Screen.width * 10 / 100), "PLAY", Menu_Button)) StartCoroutine(Adds());
            if (GUI.Button(new Rect(Screen.width * 40 / 100, Screen.height * 25 / 100, Screen.width * 20 / 100, Screen.width * 10 / 100), "SETTINGS", Menu_Button)) currentScreen = "settings";
            if (GUI.Button(new Rect(Screen.width * 40 / 100, Screen.height * 40 / 100, Screen.width * 20 / 100, Screen.width * 10 / 100), "DEVICE", Menu_Button)) currentScreen = "benchmark";
            if (GUI.Button(new Rect(Screen.width * 40 / 100, Screen.height * 60 / 100, Screen.width * 20 / 100, Screen.width * 10 / 100), "QUIT", Menu_Button)) QuitGame();
            if (GUI.Button(new Rect(Screen.width * 40 / 100, Screen.height * 80 / 100, Screen.width * 20 / 100, Screen.width * 10 / 100), "CONTROLS", Menu_Button)) currentScreen = "controls";
        }
        if (currentScreen == "controls") {
            GUILayout.Label("Move: left down Touchpad");
            GUILayout.Label("Rotate: right down Touchpad");
            GUILayout.Label("Jump: 2x touch right down Touchpad");
            GUILayout.Label("Shoot: shoot button");
            if (GUI.Button(new Rect(menu_x, Screen.height / 7 + button_y * 4, button_x, button_y), "Back", Menu_Button)) currentScreen = "menu";
        }
        if (currentScreen == "settings") {
            // Each click steps the fog level 0 to 1 to 2 and back to 0, applies the matching
            // renderer states and stores the value.
            if (GUI.Button(new Rect(Screen.width * 1 / 4 - button_x / 2, Screen.height / 7 + button_y * 0, button_x, button_y), "Fog " + m_fog, Menu_Button)) {
                m_fog++;
                if (m_fog >= 3) m_fog = 0;
                if (m_fog == 2) {
                    fog.renderer.enabled = true;
                    fog2.renderer.enabled = true;
                    fog3.renderer.enabled = true;
                }
                if (m_fog == 1) {
                    fog.renderer.enabled = false;
                    fog2.renderer.enabled = false;
                    fog3.renderer.enabled = true;
                }
                if (m_fog == 0) {
                    fog.renderer.enabled = false;
                    fog2.renderer.enabled = false;
                    fog3.renderer.enabled = false;
                }
                PlayerPrefs.SetInt("m_fog", m_fog);
            }
            if (GUI.Button(new Rect(Screen.width * 1 / 4 - button_x / 2, Screen.height / 7 + button_y * 2, button_x, button_y), "Day", Menu_Button)) {
                m_sun = 1;
                GameObject.Find("Directional light").light.intensity = 1.5f;
                RenderSettings.skybox = dayMaterial;
                PlayerPrefs.SetInt("m_sun", m_sun);
            }
            if (GUI.Button(new Rect(Screen.width * 1 / 4 - button_x / 2, Screen.height / 7 + button_y * 3, button_x, button_y), "Night", Menu_Button)) {
                m_sun = -1;
                GameObject.Find("Directional light").light.intensity = 0.5f;
                RenderSettings.skybox = nightMaterial;
                PlayerPrefs.SetInt("m_sun", m_sun);
            }
            // Cycles 0, 1, 2, 3 and back to 0.
            if (GUI.Button(new Rect(Screen.width * 1 / 4 - button_x / 2, Screen.height / 7 + button_y * 4, button_x, button_y), "FPS " + fps, Menu_Button)) {
                fps++;
                if (fps == 4) fps = 0;
                PlayerPrefs.SetInt("fps", fps);
            }
            // Each resolution button reloads scene 0 so the menu is rebuilt at the new size; this
            // one goes through SLoadLevel, which first turns ads off and waits a second.
            if (GUI.Button(new Rect(Screen.width * 2 / 4 - button_x / 2, Screen.height / 7 + button_y * -1, button_x, button_y), "1920x1080p", Menu_Button)) {
                Screen.SetResolution(1920, 1080, true);
                StartCoroutine(SLoadLevel(0));
            }
            if (GUI.Button(new Rect(Screen.width * 2 / 4 - button_x / 2, Screen.height / 7 + button_y * 0, button_x, button_y), "1280x720p", Menu_Button)) {
                Screen.SetResolution(1280, 720, true);
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(Screen.width * 2 / 4 - button_x / 2, Screen.height / 7 + button_y * 1, button_x, button_y), "800x480p", Menu_Button)) {
                Screen.SetResolution(800, 480, true);
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(Screen.width * 2 / 4 - button_x / 2, Screen.height / 7 + button_y * 2, button_x, button_y), "480x320p", Menu_Button)) {
                Screen.SetResolution(480, 320, true);
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(Screen.width * 2 / 4 - button_x / 2, Screen.height / 7 + button_y * 3, button_x, button_y), "320x240p", Menu_Button)) {
                Screen.SetResolution(320, 240, true);
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(Screen.width * 3 / 4 - button_x / 2, Screen.height / 7 + button_y * 0, button_x, button_y), "Far " + cam_distance + "m", Menu_Button)) {
                cam_distance += 10;
                // Trace: 60 plus 10 gives 70, which wraps to 20; from 20 the steps are 30, 40, 50,
                // 60.
                if (cam_distance >= 70) cam_distance = 20;
                GameObject.Find("Main Camera").camera.farClipPlane = cam_distance;
                PlayerPrefs.SetInt("cam_distance", cam_distance);
            }
            // The label shows the current scheme below the text; a click sets keyboard and mouse
            // and stores it.
            if (GUI.Button(new Rect(Screen.width * 3 / 4 - button_x / 2, Screen.height / 7 + button_y * 3, button_x, button_y), "Keyboard+M\n" + Input, Menu_Button)) {
                Input = "keyboardMouse";
                PlayerPrefs.SetString("Input", Input);
            }
            // Toggles between 0 and 1.
            if (GUI.Button(new Rect(Screen.width * 3 / 4 - button_x / 2, Screen.height / 7 + button_y * 4, button_x, button_y), "COOLING " + cooling, Menu_Button)) {
                cooling++;
                if (cooling == 2) cooling = 0;
                PlayerPrefs.SetInt("cooling", cooling);
            }
            if (GUI.Button(new Rect(menu_x, Screen.height / 7 + button_y * 4, button_x, button_y), "Back", Menu_Button)) currentScreen = "menu";
        }
        if (currentScreen == "level") {
            // Each level button is drawn with Menu_Button and loads its scene when unlocked;
            // otherwise it is drawn with Menu_Button2 and its click does nothing.
            if (level >= 0) {
                if (GUI.Button(new Rect(Screen.width * 33 / 100, Screen.height * 20 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "1", Menu_Button)) StartCoroutine(SLoadLevel(1));
            } else if (GUI.Button(new Rect(Screen.width * 33 / 100, Screen.height * 20 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "1", Menu_Button2)) {
            }
            if (level >= 1) {
                if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 20 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "2", Menu_Button)) StartCoroutine(SLoadLevel(2));
            } else if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 20 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "2", Menu_Button2)) {
            }
            if (level >= 2) {
                if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 20 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "3", Menu_Button)) StartCoroutine(SLoadLevel(3));
            } else if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 20 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "3", Menu_Button2)) {
            }
            if (level >= 3) {
                if (GUI.Button(new Rect(Screen.width * 33 / 100, Screen.height * 40 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "4", Menu_Button)) StartCoroutine(SLoadLevel(4));
            } else if (GUI.Button(new Rect(Screen.width * 33 / 100, Screen.height * 40 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "4", Menu_Button2)) {
            }
            if (level >= 4) {
                if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 40 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "5", Menu_Button)) StartCoroutine(SLoadLevel(5));
            } else if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 40 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "5", Menu_Button2)) {
            }
            if (level >= 5) {
                if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 40 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "6", Menu_Button)) StartCoroutine(SLoadLevel(6));
            } else if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 40 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "6", Menu_Button2)) {
            }
            if (level >= 6) {
                if (GUI.Button(new Rect(Screen.width * 33 / 100, Screen.height * 60 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "7", Menu_Button)) StartCoroutine(SLoadLevel(7));
            } else if (GUI.Button(new Rect(Screen.width * 33 / 100, Screen.height * 60 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "7", Menu_Button2)) {
            }
            if (level >= 7) {
                if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 60 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "8", Menu_Button)) StartCoroutine(SLoadLevel(8));
            } else if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 60 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "8", Menu_Button2)) {
            }
            if (level >= 8) {
                if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 60 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "9", Menu_Button)) StartCoroutine(SLoadLevel(9));
            } else if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 60 / 100, Screen.width * 10 / 100, Screen.width * 10 / 100), "9", Menu_Button2)) {
            }
            if (GUI.Button(new Rect(Screen.width * 66 / 100, Screen.height * 80 / 100, Screen.width / 5, Screen.height * 20 / 100), "MENU", Menu_Button)) currentScreen = "menu";
        }
        if (currentScreen == "benchmark") {
            // Rebuilt on every OnGUI call from the device's reported hardware and the current
            // resolution.
            string DeviceInfo = "Operating System: " + SystemInfo.operatingSystem + "\n" + "Device: " + SystemInfo.deviceModel + "\n" + "Processor: " + SystemInfo.processorType + "\n" + "Processor Number Core: " + SystemInfo.processorCount + "\n" + "Memory: " + SystemInfo.systemMemorySize + "MB    " + "\n" + "Graphic: " + SystemInfo.graphicsDeviceName + "\n" + "Resolution: " + Screen.width + "x" + Screen.height + "\n" + "Graphic Memory: " + SystemInfo.graphicsMemorySize + " MB" + "\n" + "Graphic Ver: " + SystemInfo.graphicsDeviceVersion + "\n" + "Graphic Driver: " + SystemInfo.graphicsDeviceVendor + "\n";
            // Used as a large text panel; its click result is ignored.
            GUI.Button(new Rect(Screen.width * 20 / 100, Screen.height * 10 / 100, Screen.width * 70 / 100, Screen.height * 80 / 100), DeviceInfo, Menu_Button);
            if (GUI.Button(new Rect(Screen.width - button_x, Screen.height - button_y, button_x, button_y), "Back", Menu_Button)) currentScreen = "menu";
        }
    }

    /// <summary>
    /// Reports install and run data with the current level to a web endpoint by an HTTP GET and
    /// only logs the outcome.
    /// </summary>
    public virtual IEnumerator SendScore() {
        string TimeInstall = null;
        string LANGUAGE = Application.systemLanguage.ToString();
        string Android_ID = SystemInfo.deviceUniqueIdentifier;
        string device = SystemInfo.deviceModel;
        string TimeLastRun = System.DateTime.Now.ToString("dd/MM/yyyy");
        // The install date is stored on the first run and read back on later runs, so it stays
        // fixed; both dates use day/month/year.
        if (!PlayerPrefs.HasKey("TimeInstall")) {
            TimeInstall = System.DateTime.Now.ToString("dd/MM/yyyy");
            PlayerPrefs.SetString("TimeInstall", TimeInstall);
        } else TimeInstall = PlayerPrefs.GetString("TimeInstall");
        // Waits a second before building the request, so the level read in Start is already set.
        yield return new WaitForSeconds(1f);
        string addScoreUrl = "http://scores.example/testy/zombie_addscore.php?";
        // The query sends a fixed name, the system language as city, the level in both podejscie
        // and procent, and the escaped dates, device model and device identifier.
        string highscore_url = addScoreUrl + "my_name=" + "ppp" + "&city=" + LANGUAGE + "&TimeInstall=" + WWW.EscapeURL(TimeInstall) + "&TimeLastRun=" + WWW.EscapeURL(TimeLastRun) + "&podejscie=" + level + "&procent=" + level + "&device=" + WWW.EscapeURL(device) + "&Android_ID=" + WWW.EscapeURL(Android_ID);
        WWW hs_post = new WWW(highscore_url);
        yield return hs_post;
        // A failed request is only printed; nothing is retried or stored.
        if (!string.IsNullOrEmpty(hs_post.error)) print("There was an error posting the high score: " + hs_post.error);
        Debug.Log(highscore_url);
    }

    /// <summary>
    /// Saves progress and fog level before the application quits.
    /// </summary>
    public virtual void QuitGame() {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("m_fog", m_fog);
        Application.Quit();
    }
}
