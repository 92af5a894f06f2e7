using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty PlayerPrefs on a 1280x720 two-core desktop,
// with what the engine prints kept in output, and the score report sent to a closed local port.
public abstract class EngineTest
{
	protected readonly StringWriter output = new StringWriter();

	protected EngineTest () {
		Engine.Reset();
		Engine.LoadScene = Scenes.Load;
		Screen.SetResolution(1280, 720, true);
		SystemInfo.processorCount = 2;
		SystemInfo.deviceType = DeviceType.Desktop;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
		System.Console.SetOut(output);
	}

	// Clicks the middle of the button drawn with that label in the last frame, and plays that
	// frame and the next, which draws what the click changed.
	protected static void Click (string label) {
		Rect r = Engine.drawn.Last(d => d.text == label).rect.Value;
		Engine.click = (r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
		Engine.Frame();
	}

	protected static bool Drawn (string label) => Engine.drawn.Any(d => d.text == label);
}
