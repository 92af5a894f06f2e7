/*
 * Checks two scripts that set themselves up in their first frame: active_prefab, expected to reach
 * scale 2 and record the 1280x720 screen, and gui_touchpad, expected to add a Joystick and to move
 * its texture's inset on a 1280x720 screen but to leave it at 320x240.
 */
using UnityEngine;
using Xunit;

public class BuildTests : EngineTest
{
	[Fact]
	public void ActivePrefabGrowsByOneAndReadsTheScreen () {
		active_prefab prefab = new GameObject("Prefab").AddComponent<active_prefab>();
		Engine.Frame();
		Assert.Equal((2f, 2f, 2f), (prefab.transform.localScale.x, prefab.transform.localScale.y, prefab.transform.localScale.z));
		Assert.Equal((1280, 720), (prefab.screen_x, prefab.screen_y));
	}

	[Fact]
	public void TouchpadAddsJoystickAndPlacesItsPadOnWideScreens () {
		GameObject pad = new GameObject("Touchpad");
		pad.AddComponent<GUITexture>();
		pad.AddComponent<gui_touchpad>();
		Engine.Frame();
		Assert.NotNull(pad.GetComponent<Joystick>());
		Assert.Equal(new Rect(-201, 0, 200, 200), pad.GetComponent<GUITexture>().pixelInset);

		Screen.SetResolution(320, 240, true);
		GameObject small = new GameObject("Small");
		small.AddComponent<GUITexture>().pixelInset = new Rect(5, 6, 7, 8);
		small.AddComponent<gui_touchpad>();
		Engine.Frame();
		Assert.Equal(new Rect(5, 6, 7, 8), small.GetComponent<GUITexture>().pixelInset);
	}
}
