/*
 * Menu scene tests that load scene 0, run the engine for set spans of seconds and read back the
 * menu component, the stored PlayerPrefs and the drawn text. Launch and Menu share the scene that
 * Application.LoadLevel(0) builds, so a second Launch in one test reloads the menu with whatever
 * the first run stored. The tests cover the timing of start-up, ads and the score report, the font
 * chosen for each screen width, the level picker, the cycles in the settings screen, and the quit
 * path.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	static menu Menu () => GameObject.Find("Menu").GetComponent<menu>();

	// Scene 0 as example/ builds it, loaded in place of the scene and played to the main menu.
	static menu Launch () {
		Application.LoadLevel(0);
		// 8.12 seconds goes just past the 8.1 seconds (1.1 + 6 + 1) that the first test needs to
		// reach PLAY, so the menu is showing when Launch returns.
		Engine.Run(8.12f);
		return Menu();
	}

	[Fact]
	public void StartUpShowsLoadingWithAdsThenTheMenuWithStoredSettings () {
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetInt("m_sun", -1);
		PlayerPrefs.SetInt("fps", 2);
		PlayerPrefs.SetInt("cooling", 1);
		PlayerPrefs.SetInt("cam_distance", 40);
		Scenes.Load(0);
		Engine.Run(1.1f);
		Assert.True(Drawn("LOADING..."));
		Assert.Equal("enabled", AdvertisementHandler.state);
		// With no install date stored, start-up writes today's date in dd/MM/yyyy form.
		Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), PlayerPrefs.GetString("TimeInstall"));
		// No proxy listener is set up in this test, and it expects the message about the failed
		// score post in the output.
		Assert.Contains("There was an error posting the high score", output.ToString());
		Click("");
		Assert.Equal("disabled", AdvertisementHandler.state);
		Engine.Run(6);
		Assert.Equal("hidden", AdvertisementHandler.state);
		Assert.True(Drawn("LOADING..."));
		Engine.Run(1);
		Assert.True(Drawn("PLAY"));
		menu m = Menu();
		// Each stored value comes back unchanged into its field, including the negative m_sun.
		Assert.Equal((3, -1, 2, 1, 40), (m.level, m.m_sun, m.fps, m.cooling, m.cam_distance));
		// At the default 1280-pixel width, which is above 1080, both the speed text and the
		// locked-button style get font "52".
		Assert.Equal("52", GameObject.Find("GUI_Speed").guiText.font.name);
		Assert.Equal("52", m.Menu_Button2.font.name);
	}

	[Fact]
	public void StartUpDefaultsAndTheSingleCoreRule () {
		menu m = Launch();
		// With nothing stored, start-up uses m_sun 1, cam_distance 60 and fog 1, and writes the
		// first two back to PlayerPrefs.
		Assert.Equal((1, 60, 1), (m.m_sun, m.cam_distance, m.m_fog));
		Assert.Equal((1, 60), (PlayerPrefs.GetInt("m_sun"), PlayerPrefs.GetInt("cam_distance")));
		SystemInfo.processorCount = 1;
		m = Launch();
		// With one processor, cam_distance is forced to 30 and fog to 2, even though the previous
		// launch stored 60, and both values are stored.
		Assert.Equal((30, 2), (m.cam_distance, m.m_fog));
		Assert.Equal((30, 2), (PlayerPrefs.GetInt("cam_distance"), PlayerPrefs.GetInt("m_fog")));
	}

	[Fact]
	public void FontFollowsTheScreenWidth () {
		Scenes.Load(0);
		// Each pair sits on one side of a threshold. Widths above 1080 get "52", 961 to 1080 "44",
		// 801 to 960 "36", 481 to 800 "26", 321 to 480 "18", and 320 gets "12".
		foreach ((int width, string font) in new[] { (1081, "52"), (1080, "44"), (961, "44"), (960, "36"), (801, "36"), (800, "26"), (481, "26"), (480, "18"), (321, "18"), (320, "12") }) {
			Screen.SetResolution(width, 480, true);
			Menu().Fonts();
			Assert.Equal(font, GameObject.Find("GUI_Dev_Name").guiText.font.name);
		}
	}

	[Fact]
	public void ScoreReportSendsTheLaunchOneSecondInWithTheStoredLevelAndDevice () {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The client is pointed at the loopback listener as its proxy, so the request line carries
		// the absolute URL, and ScoreServer.Answer returns it for the comparison.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Task<string> request = Task.Run(() => ScoreServer.Answer(listener.AcceptTcpClient()));
		PlayerPrefs.SetString("TimeInstall", "01/02/2025");
		PlayerPrefs.SetInt("level", 3);
		Scenes.Load(0);
		// At 0.98 seconds nothing has been sent, and by 1.02 seconds the request is out, so the
		// report goes at the one-second mark.
		Engine.Run(0.98f);
		Assert.DoesNotContain("zombie_addscore", output.ToString());
		Engine.Run(0.04f);
		listener.Stop();
		// The stored install date is URL-escaped, with %2F for each slash. Both podejscie and
		// procent carry the stored level of 3.
		Assert.Equal("GET http://scores.example/testy/zombie_addscore.php?my_name=ppp&city=" + Application.systemLanguage
			+ "&TimeInstall=01%2F02%2F2025&TimeLastRun=" + WWW.EscapeURL(DateTime.Now.ToString("dd/MM/yyyy")) + "&podejscie=3&procent=3&device="
			+ WWW.EscapeURL(SystemInfo.deviceModel) + "&Android_ID=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + " HTTP/1.1", request.Result);
		Assert.DoesNotContain("error", output.ToString());
	}

	[Fact]
	public void PlayShowsTheAdThenThePickerWhoseOpenButtonLoadsItsLevel () {
		Launch();
		Click("PLAY");
		Engine.Run(1);
		Assert.Equal("shown", AdvertisementHandler.state);
		// The ad starts 1 second after PLAY, and the picker with its MENU button is drawn after a
		// further 16 seconds.
		Engine.Run(16);
		Assert.True(Drawn("MENU"));
		Click("1");
		Assert.Equal("disabled", AdvertisementHandler.state);
		Engine.Run(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.FindWithTag("Player"));
	}

	[Fact]
	public void PickerOpensOneLevelPastTheStoredOneAndLocksTheRest () {
		PlayerPrefs.SetInt("level", 2);
		menu m = Launch();
		Click("PLAY");
		Engine.Run(17);
		// Stored level 2 opens buttons 1 to 3, one past the stored level, in the Menu_Button
		// style. Buttons 4 to 9 get the Menu_Button2 style.
		Assert.Equal("1 2 3 MENU", string.Join(" ", Engine.drawn.Where(d => d.style == m.Menu_Button).Select(d => d.text)));
		Assert.Equal("4 5 6 7 8 9", string.Join(" ", Engine.drawn.Where(d => d.style == m.Menu_Button2).Select(d => d.text)));
		Click("4");
		Engine.Run(1.1f);
		// Clicking the locked 4 loads nothing. The scene stays 0 and the screen stays "level".
		Assert.Equal((0, "level"), (Application.loadedLevel, m.currentScreen));
		Click("MENU");
		Assert.Equal("menu", m.currentScreen);
	}

	[Fact]
	public void SettingsChangeAndStoreEachChoice () {
		menu m = Launch();
		Click("SETTINGS");
		// Fog was 1, so the click moves it to 2, and all three dust storm renderers are shown.
		Click("Fog 1");
		Assert.True(new[] { "Dust Storm", "Dust Storm2", "Dust Storm3" }.All(n => GameObject.Find(n).renderer.enabled));
		Click("Night");
		Assert.Equal((0.5f, "night"), (GameObject.Find("Directional light").light.intensity, RenderSettings.skybox.name));
		Click("Day");
		// Day restores intensity 1.5 and the day skybox, so the stored m_sun ends at 1.
		Assert.Equal((1.5f, "day"), (GameObject.Find("Directional light").light.intensity, RenderSettings.skybox.name));
		Click("FPS 0");
		Click("COOLING 0");
		Click("Far 60m");
		// A stored cam_distance of 60 wraps to 20 on the next click, and the far clip plane
		// follows.
		Assert.Equal(20, GameObject.Find("Main Camera").camera.farClipPlane);
		Click("Keyboard+M\nkeyboardMouse");
		// The Keyboard+M button's label ends with the current input mode, and clicking it stores
		// keyboardMouse.
		Assert.Equal((2, 1, 1, 1, 20, "keyboardMouse"), (PlayerPrefs.GetInt("m_fog"), PlayerPrefs.GetInt("m_sun"), PlayerPrefs.GetInt("fps"), PlayerPrefs.GetInt("cooling"), PlayerPrefs.GetInt("cam_distance"), PlayerPrefs.GetString("Input")));
		Click("Back");
		Assert.Equal("menu", m.currentScreen);
		Click("SETTINGS");
		Click("800x480p");
		m = Launch();
		// The chosen 800x480 resolution survives a relaunch, and an 800 width selects font "26".
		Assert.Equal((800, 480, "26"), (Screen.width, Screen.height, m.Menu_Button.font.name));
	}

	[Fact]
	public void SettingsCyclesWrapAround () {
		PlayerPrefs.SetInt("fps", 3);
		PlayerPrefs.SetInt("cooling", 1);
		PlayerPrefs.SetInt("cam_distance", 50);
		PlayerPrefs.SetInt("m_fog", 2);
		menu m = Launch();
		Click("SETTINGS");
		Click("FPS 3");
		Click("COOLING 1");
		Click("Far 50m");
		Click("Far 60m");
		// Each cycle wraps past its top. FPS 3 goes to 0, COOLING 1 goes to 0, and cam_distance
		// goes 50, 60, 20.
		Assert.Equal((0, 0, 20), (m.fps, m.cooling, m.cam_distance));
		Click("Fog 2");
		// Fog 2 wraps to 0 and hides fog and fog3. Fog 0 then moves to 1, with fog2 hidden and
		// fog3 shown.
		Assert.Equal((0, false, false), (m.m_fog, m.fog.renderer.enabled, m.fog3.renderer.enabled));
		Click("Fog 0");
		Assert.Equal((1, false, true), (m.m_fog, m.fog2.renderer.enabled, m.fog3.renderer.enabled));
	}

	[Fact]
	public void DeviceShowsTheMachineAndGoesBack () {
		menu m = Launch();
		Click("DEVICE");
		// The engine's default screen reports 1280x720 in the device text.
		Assert.Contains(Engine.drawn, d => d.text.StartsWith("Operating System: " + SystemInfo.operatingSystem + "\n") && d.text.Contains("Resolution: 1280x720\n"));
		Click("Back");
		Assert.Equal("menu", m.currentScreen);
	}

	[Fact]
	public void ControlsButtonOpensTheHelpWithoutCoveringAnotherButton () {
		menu m = Launch();
		Rect c = Engine.drawn.Single(d => d.text == "CONTROLS").rect.Value;
		// Every other drawn element ends at or above CONTROLS's top edge, so the CONTROLS button
		// is the lowest one and overlaps no other button.
		Assert.All(Engine.drawn.Where(d => d.text != "CONTROLS"), d => Assert.True(d.rect.Value.y + d.rect.Value.height <= c.y));
		Click("CONTROLS");
		Assert.True(Drawn("Move: left down Touchpad") && Drawn("Shoot: shoot button"));
		Click("Back");
		Assert.Equal("menu", m.currentScreen);
	}

	[Fact]
	public void QuitStoresLevelAndFogAndQuits () {
		PlayerPrefs.SetInt("level", 4);
		PlayerPrefs.SetInt("m_fog", 0);
		Launch();
		Click("QUIT");
		Assert.True(Engine.quit);
		// Quitting writes level and fog back unchanged, here 4 and 0.
		Assert.Equal((4, 0), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("m_fog")));
	}

	[Fact]
	public void InputChoiceAndFogSurviveAReloadAndDefaultsFollowTheDevice () {
		menu m = Launch();
		Assert.Equal("keyboardMouse", m.Input);
		// The default input is keyboardMouse, and it becomes touch on a handheld once the stored
		// choices are deleted.
		SystemInfo.deviceType = DeviceType.Handheld;
		PlayerPrefs.DeleteAll();
		m = Launch();
		Assert.Equal("touch", m.Input);
		Click("SETTINGS");
		Click("Fog 1");
		Click("Keyboard+M\ntouch");
		Click("1280x720p");
		m = Launch();
		// The stored keyboardMouse choice and the fog moved from 1 to 2 both outlast the reload,
		// and the settings labels show them.
		Assert.Equal(("keyboardMouse", 2), (m.Input, m.m_fog));
		Click("SETTINGS");
		Assert.True(Drawn("Fog 2") && Drawn("Keyboard+M\nkeyboardMouse"));
	}
}
