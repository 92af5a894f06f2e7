/*
 * Loads level 1 through the host's scene builder and checks what its scripts do: either crosshair
 * script hides the crosshair on right-button down and shows it on up, and the ad banner sizes
 * itself, leaves after ten seconds and answers its two buttons.
 */
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
	// Level 1 as example/ builds it, after its first frame.
	static void Level () {
		// LoadLevel only marks the index; Run(0.04) plays two frames, the first ending in the new
		// scene and the second running its scripts' Main, Start and Update.
		Application.LoadLevel(1);
		Engine.Run(0.04f);
	}

	[Fact]
	public void RightMouseButtonHidesAndShowsTheCrosshairWithEitherScript () {
		Level();
		GameObject cross = GameObject.Find("Crosshair"), toggle = GameObject.Find("CrosshairToggle"), other = GameObject.Find("crosshaiirr");
		foreach ((GameObject on, GameObject off) in new[] { (toggle, other), (other, toggle) }) {
			on.active = true;
			off.active = false;
			Engine.down.Add(1);
			Engine.Frame();
			Assert.False(cross.active);
			Engine.up.Add(1);
			Engine.Frame();
			Assert.True(cross.active);
		}
	}

	[Fact]
	public void AdBannerSizesAndPlacesItselfFromPercentages () {
		Screen.SetResolution(854, 480, true);
		Level();
		GameObject ads = GameObject.Find("Ads");
		// 854 x 25% is 213.5, which the test expects as 213; 480 x 50% is 240.
		Assert.Equal(new Rect(0, 0, 213, 240), ads.GetComponent<GUITexture>().pixelInset);
		Assert.Equal((0.2f, 0.1f), (ads.transform.position.x, ads.transform.position.y));
	}

	[Fact]
	public void AdBannerLeavesTenSecondsAfterAwakeDetachingItsChildrenWhenSet () {
		foreach (bool detach in new[] { false, true }) {
			Level();
			GameObject ads = GameObject.Find("Ads");
			ads.GetComponent<adds>().detachChildren = detach;
			new GameObject("Child").transform.parent = ads.transform;
			Engine.Run(9.9f);
			Assert.NotNull(GameObject.Find("Ads"));
			Engine.Run(0.1f);
			Assert.Null(GameObject.Find("Ads"));
			Assert.Equal(detach, GameObject.Find("Child") != null);
		}
	}

	[Fact]
	public void ShowMeOpensTheUrlAndCloseRemovesTheBanner () {
		Level();
		Click("SHOW ME");
		Assert.Null(GameObject.Find("Ads"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sampleapp", output.ToString());
		Level();
		Click("CLOSE");
		Assert.Null(GameObject.Find("Ads"));
		// Exactly one OpenURL over both clicks, so CLOSE opens nothing.
		Assert.Single(output.ToString().Split("OpenURL"), s => s.StartsWith(" https"));
	}
}
