/*
 * Drives the heart viewer through Player as a user would: each test loads a platform, feeds text
 * commands (clicks, taps, drags, swipes, pinches, scrolls, resizes, waits), then checks the
 * scene's transforms and colours, the GUI controls drawn in the last frame, and the console
 * output. Load resets the two scripts' statics and redirects the console before loading. Press
 * finds a drawn control by its text or background and sends a click or tap at its centre.
 * LoadViewer is Load plus a press on the start button, so viewer tests begin past the home screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The program's jobs, run through the example's scene and commands as a user runs them.</summary>
public class ViewerTests
{
	/// <summary>
	/// Collects everything the program writes to the console; a test that loads twice keeps the
	/// text of both loads here.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Must run before any command, since it gives every test the state of a freshly started player
	/// on the chosen platform and device model.
	/// </summary>
	void Load(string platform = "OSXPlayer", string deviceModel = "Generic device")
	{
		// The scripts keep their state in statics, which a new player process starts afresh.
		foreach (Type type in new[] { typeof(CameraMovHeartPrev), typeof(ObjRotHeartPrev) })
		{
			// Only public static fields are reset: value types to their default and references to
			// null.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			// Rerunning the static initializer after the reset restores any initialized values; a
			// type without one has a null initializer and is skipped.
			type.TypeInitializer?.Invoke(null, null);
		}
		// Redirected before Player.Load, so messages written during loading, such as the database
		// URI, are captured.
		Console.SetOut(output);
		Player.Load(platform, deviceModel);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Run(command);
	}

	/// <summary>
	/// Takes the last matching control drawn, and returns null when none matches; tests use that
	/// null to check that a control is absent, while Press on a missing control throws.
	/// </summary>
	static DrawnControl Control(string textOrBackground) => GUI.drawn.LastOrDefault(c => c.text == textOrBackground || c.background == textOrBackground);

	/// <summary>A click, or a tap on touch, in the middle of the control.</summary>
	static void Press(string textOrBackground)
	{
		Rect r = Control(textOrBackground).rect;
		// Android and iPhone count as touch; every other platform gets a mouse click.
		bool touch = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		// Targets the centre; a rect at x 100 with width 50 gives 125.
		Run($"{(touch ? "tap" : "click")} {r.x + r.width / 2} {r.y + r.height / 2}");
	}

	void LoadViewer(string platform = "OSXPlayer", string deviceModel = "Generic device")
	{
		Load(platform, deviceModel);
		// Pressing start leaves the home screen for the viewer.
		Press("bgButtonStart");
	}

	static Vector3 CameraPosition => Camera.main.transform.position;
	static Vector3 ParentPosition => GameObject.Find("ParentObj").transform.position;
	static Quaternion ModelRotation => GameObject.Find("CenterObj").transform.rotation;
	static GameObject Item(string name) => Player.items.First(i => i.name == name);

	[Fact]
	public void LaunchShowsTheHomeScreenWithPartsColouredPinsHiddenAndEverythingFramed()
	{
		Load();

		// The home screen draws exactly these four controls in this order; the start button has no
		// text.
		Assert.Equal(new[] { "bgBoxHome", "bgButtonStart", "bgButtonInfo", "bgButtonHelp" }, GUI.drawn.Select(c => c.background));
		Assert.Equal(new[] { "", "", "INFO", "HELP" }, GUI.drawn.Select(c => c.text));
		foreach (GameObject item in Player.items)
		{
			bool pin = item.tag == "heartModel_pins";
			// Pins are orange and hidden at launch, while every other part is white and shown.
			Assert.Equal(pin ? new Color(1f, 0.7f, 0f) : new Color(1f, 1f, 1f), item.renderer.material.color);
			Assert.Equal(!pin, item.activeSelf);
			// Projecting the two corners of each part's bounds and requiring both inside the
			// screen is how the test checks that the launch view frames the whole model.
			Vector3 min = Camera.main.WorldToScreenPoint(item.renderer.bounds.min), max = Camera.main.WorldToScreenPoint(item.renderer.bounds.max);
			Assert.True(min.x >= 0f && min.y >= 0f && max.x <= Screen.width && max.y <= Screen.height, item.name + " is off the screen");
		}
	}

	[Fact]
	public void LaunchOnIOSOpensRawAndOnAndroidCopiesThePackagedFileToPersistentStorage()
	{
		Load("IPhonePlayer");
		// On iOS the database is opened straight from the Raw folder inside the app data.
		Assert.Contains("URI=file:" + Application.dataPath + "/Raw/Heart.sqlite", output.ToString());

		// Deleting the copy first means the Android load has to write it afresh for the byte
		// comparison to pass.
		File.Delete(Path.Combine(Path.GetTempPath(), "heart-viewer", "Heart.sqlite"));
		Load("Android");
		Assert.Equal(File.ReadAllBytes(Path.Combine(Application.dataPath, "assets", "Heart.sqlite")), File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Heart.sqlite")));
		Assert.NotNull(Control("bgBoxHome"));
	}

	[Fact]
	public void StartEntersTheViewerAndHomeBringsTheHomeScreenBack()
	{
		Load();

		Press("bgButtonStart");
		Assert.Null(Control("bgBoxHome"));
		Assert.NotNull(Control("bgButtonHome"));

		Press("bgButtonHome");
		Assert.NotNull(Control("bgBoxHome"));
		Assert.Null(Control("bgButtonHome"));
	}

	[Fact]
	public void InfoAndHelpBoxesOpenAndCloseAndNeitherOpensOverTheOther()
	{
		Load();

		Press("INFO");
		// While INFO is open, pressing HELP must not open the help box, and CLOSE then closes the
		// info box.
		Assert.Contains("Version: 1.0", GUI.drawn.Single(c => c.kind == "Box" && c.text.StartsWith("HEART")).text);
		Press("HELP");
		Assert.DoesNotContain(GUI.drawn, c => c.kind == "Box" && c.text == "HELP");
		Press("CLOSE");
		Assert.DoesNotContain(GUI.drawn, c => c.kind == "Box" && c.text == "INFO");

		Press("HELP");
		// The help box on desktop starts with the mouse text; the touch variant is checked
		// separately.
		Assert.Contains(GUI.drawn, c => c.kind == "Box" && c.text.StartsWith("Left click (mouse)"));
		Press("INFO");
		Assert.DoesNotContain(GUI.drawn, c => c.kind == "Box" && c.text == "INFO");
		Press("CLOSE");
		Assert.DoesNotContain(GUI.drawn, c => c.kind == "Box" && c.text == "HELP");
	}

	[Fact]
	public void HelpOnTouchShowsTheTouchText()
	{
		Load("Android");

		Press("HELP");

		Assert.Contains(GUI.drawn, c => c.kind == "Box" && c.text.StartsWith("Drag with one finger to rotate"));
	}

	[Fact]
	public void DragAndSwipeTurnTheModelAndClearThePresetView()
	{
		LoadViewer();
		// A 200-pixel drag to the right is expected to turn the model 30 degrees about the up axis
		// (negative sign), and the ANT preset button loses its on state.
		Run("drag 600 400 800 400");
		Assert.Equal(Quaternion.AngleAxis(-30f, Vector3.up), ModelRotation);
		Assert.Equal("bgButtonView", Control("ANT").background);

		LoadViewer("Android");
		// A 216-pixel swipe downward is expected to turn the model 50 degrees about the right axis
		// (negative sign).
		Run("swipe 900 500 900 716");
		Assert.Equal(Quaternion.AngleAxis(-50f, Vector3.right), ModelRotation);
		Assert.Equal("bgButtonView", Control("ANT").background);
	}

	[Fact]
	public void ATurnWithinTheDeadZoneLeavesTheModelAndThePresetView()
	{
		LoadViewer();
		// A 5-pixel drag and a 10-pixel swipe are both inside the dead zone, so the model keeps
		// its identity rotation and ANT stays on.
		Run("drag 600 400 605 400");
		Assert.Equal(Quaternion.identity, ModelRotation);
		Assert.Equal("bgButtonViewOn", Control("ANT").background);

		LoadViewer("Android");
		Run("swipe 900 500 910 500");
		Assert.Equal(Quaternion.identity, ModelRotation);
		Assert.Equal("bgButtonViewOn", Control("ANT").background);
	}

	[Theory]
	[InlineData("OSXPlayer", "drag 600 400 700 300 right")]
	[InlineData("OSXPlayer", "drag 600 400 700 300 ctrl")]
	[InlineData("Android", "pan2 900 500 1000 400")]
	public void PanMovesTheModelAndOnReleaseMovesThePivotToTheCentreOfTheView(string platform, string pan)
	{
		LoadViewer(platform);
		// Command coordinates count from the top left, so moving from 400 to 300 goes up;
		// WorldToScreenPoint counts y upward, so both screen coordinates of part 1 must rise by
		// more than 10.
		Vector3 before = Camera.main.WorldToScreenPoint(Item("1").transform.position);

		Run(pan);

		Vector3 after = Camera.main.WorldToScreenPoint(Item("1").transform.position);
		Assert.True(after.x > before.x + 10f && after.y > before.y + 10f, "the model did not follow the pan");
		Vector3 pivot = GameObject.Find("CenterObj").transform.position;
		// After release the camera's x and y must match the pivot to 4 decimal places, so the
		// pivot sits at the centre of the view.
		Assert.Equal(pivot.x, CameraPosition.x, 4);
		Assert.Equal(pivot.y, CameraPosition.y, 4);
	}

	[Theory]
	[InlineData("OSXPlayer", "scroll 10", "scroll -10")]
	[InlineData("Android", "pinch 960 540 300", "pinch 960 540 -300")]
	public void WheelAndPinchZoomInAndOut(string platform, string zoomIn, string zoomOut)
	{
		LoadViewer(platform);
		float start = CameraPosition.z;

		Run(zoomIn);
		float zoomed = CameraPosition.z;
		Run(zoomOut);

		// Zooming in is expected to raise the camera's z and zooming out to lower it again.
		Assert.True(zoomed > start && CameraPosition.z < zoomed);
	}

	[Theory]
	[InlineData("OSXPlayer", "dblclick 1100 600")]
	[InlineData("Android", "dbltap 1700 700")]
	public void ADoubleClickOnEmptySpaceFramesEverything(string platform, string doubleClick)
	{
		LoadViewer(platform);
		Vector3 framed = CameraPosition;
		// Zooming out first gives the double click something to undo.
		Run(platform == "Android" ? "pinch 960 540 -300" : "scroll -10");

		// The wait lets the framing move finish before the camera is read.
		Run(doubleClick, "wait 20");

		// Compares the printed vectors rather than the floats, so tiny differences in low digits
		// still pass.
		Assert.Equal(framed.ToString(), CameraPosition.ToString());
	}

	[Fact]
	public void TwoClicksFurtherApartThanTheDoubleClickDelayFrameNothing()
	{
		LoadViewer();
		Run("scroll -10");
		Vector3 zoomed = CameraPosition;

		// Two separate click commands count as two single clicks, not a double click, so the
		// zoomed view stays.
		Run("click 1100 600", "click 1100 600", "wait 20");

		Assert.Equal(zoomed.ToString(), CameraPosition.ToString());
	}

	/// <summary>Where the centre of the item shows, in the example's screen pixels from the top left.</summary>
	static string At(GameObject item)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(item.transform.position);
		// Flips y into the command coordinates: with a height of 800, a screen y of 300 becomes
		// 500; F0 rounds to whole pixels.
		return $"{p.x:F0} {Screen.height - p.y:F0}";
	}

	[Theory]
	[InlineData("OSXPlayer", "click", "1100 600")]
	[InlineData("Android", "tap", "1700 700")]
	public void AClickOnAPartTintsItAndShowsItsNameAndAClickOnEmptySpaceDeselects(string platform, string click, string emptySpace)
	{
		LoadViewer(platform);

		Run($"{click} {At(Item("4"))}");
		Assert.Equal("Left ventricle", GUI.drawn.Single(c => c.kind == "Box").text);
		// Selection tints the part grey, and a click on empty space restores white and removes the
		// name box.
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), Item("4").renderer.material.color);

		Run($"{click} {emptySpace}");
		Assert.DoesNotContain(GUI.drawn, c => c.kind == "Box");
		Assert.Equal(new Color(1f, 1f, 1f), Item("4").renderer.material.color);
	}

	[Theory]
	[InlineData("OSXPlayer", "dblclick", "scroll 1")]
	[InlineData("Android", "dbltap", "pinch 960 540 50")]
	public void ADoubleClickOnAPartFramesThatPartAndThenLetsTheViewZoom(string platform, string doubleClick, string zoom)
	{
		LoadViewer(platform);
		// Zooming first shows that the double click changes the distance, and zooming again
		// afterwards shows framing does not lock the camera.
		Run(zoom);
		float zoomed = CameraPosition.z;

		Run($"{doubleClick} {At(Item("1"))}", "wait 20");
		float framed = CameraPosition.z;

		// The framed part's centre must land on the screen's centre in whole pixels; with integer
		// halves 1280 by 800 gives "640 400".
		Assert.Equal($"{Screen.width / 2} {Screen.height / 2}", At(Item("1")));
		Assert.True(framed > zoomed);
		Run(zoom);
		Assert.True(CameraPosition.z > framed);
	}

	[Fact]
	public void ThePinsButtonShowsThePinsAndHidesThemAgain()
	{
		LoadViewer();

		Press("bgButtonPinsDisabled");
		Assert.All(Player.items.Where(i => i.tag == "heartModel_pins"), pin => Assert.True(pin.activeInHierarchy));

		// The same button background is pressed again, so it toggles the pins back off.
		Press("bgButtonPinsDisabled");
		Assert.All(Player.items.Where(i => i.tag == "heartModel_pins"), pin => Assert.False(pin.activeInHierarchy));
	}

	[Fact]
	public void AClickOnAPinShowsItsNameAndADoubleClickFramesIt()
	{
		LoadViewer();
		// Pins are hidden at launch, so they must be shown before one can be clicked.
		Press("bgButtonPinsDisabled");

		Run($"click {At(Item("103"))}");
		Assert.Equal("Ligamentum arteriosum", GUI.drawn.Single(c => c.kind == "Box").text);
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), Item("103").renderer.material.color);

		Run($"dblclick {At(Item("103"))}", "wait 20");
		Assert.Equal($"{Screen.width / 2} {Screen.height / 2}", At(Item("103")));
	}

	[Theory]
	[InlineData("OSXPlayer", "drag 600 400 800 400")]
	[InlineData("Android", "swipe 900 500 1100 500")]
	public void TheInterfaceFadesOutWhileAPressLastsAndBackInAfterRelease(string platform, string press)
	{
		LoadViewer(platform);

		Run(press);
		// Right after the gesture the interface is drawn at under half opacity; after the wait it
		// is back to nearly full.
		Assert.True(GUI.color.a < 0.5f);

		Run("wait 30");
		Assert.True(GUI.color.a >= 0.99f);
	}

	[Fact]
	public void FrameAllFramesEverything()
	{
		LoadViewer();
		Vector3 framed = CameraPosition;
		// Zooming in and panning with the right button both move the view away from the framed
		// one.
		Run("scroll 10", "drag 600 400 700 300 right");

		Press("bgButtonFrameAll");
		Run("wait 20");

		Assert.Equal(framed.ToString(), CameraPosition.ToString());
		// Frame all also returns the parent object to the origin and shows its button in the on
		// state.
		Assert.Equal(new Vector3(0f, 0f, 0f).ToString(), ParentPosition.ToString());
		Assert.Equal("bgButtonFrameAllOn", Control("bgButtonFrameAllOn").background);
	}

	[Fact]
	public void SectionSwapsTheFullHeartAndTheSectionHeart()
	{
		LoadViewer();

		// Section hides part 1 of the full heart, shows part 7 of the section heart, and its
		// button becomes the on variant.
		Press("bgButtonSection");
		Assert.False(Item("1").activeInHierarchy);
		Assert.True(Item("7").activeInHierarchy);

		Press("bgButtonSectionOn");
		Assert.True(Item("1").activeInHierarchy);
		Assert.False(Item("7").activeInHierarchy);
	}

	[Fact]
	public void PresetViewsTurnTheModelToTheirViewAndShowTheirButtonOn()
	{
		LoadViewer();

		Press("POS");
		// The preset turn is animated, so right after the press the model has not yet reached the
		// posterior view.
		Assert.NotEqual(Quaternion.Euler(0f, 180f, 0f), ModelRotation);
		Run("wait 40");

		Assert.Equal(Quaternion.Euler(0f, 180f, 0f), ModelRotation);
		Assert.Equal("bgButtonViewOn", Control("POS").background);
		Assert.Equal("bgButtonView", Control("ANT").background);

		Press("SUP");
		Run("wait 40");
		Assert.Equal(Quaternion.Euler(-90f, 0f, 0f), ModelRotation);
	}

	[Fact]
	public void FullVersionBannerOpensTheStorePageAndCloses()
	{
		LoadViewer();

		Press("bgButtonFullVersion");
		Press("bgButtonBannerFullVersion");
		// The store link is not opened for real; the call shows up as an OpenURL line in the
		// console output.
		Assert.Contains("OpenURL macappstore://itunes.apple.com/app/idYOUR_MAC_APP_ID_HEART", output.ToString());

		Press("CLOSE");
		Assert.Null(Control("bgButtonBannerFullVersion"));
	}

	[Theory]
	[InlineData("Amazon KFTHWI", "OpenURL amzn://apps/android?asin=YOUR_AMAZON_ASIN_HEART")]
	[InlineData("Generic device", "OpenURL market://details?id=com.norlarel.Heart")]
	public void OnAndroidTheFullVersionOpensTheAmazonStoreOnlyOnAnAmazonDevice(string deviceModel, string opened)
	{
		// The device model alone decides which Android store link the banner opens.
		LoadViewer("Android", deviceModel);

		Press("bgButtonFullVersion");
		Press("bgButtonBannerFullVersion");

		Assert.Contains(opened, output.ToString());
	}

	[Fact]
	public void OtherAppsBannerShowsFourAppsThatOpenTheirStorePagesAndCloses()
	{
		LoadViewer();

		Press("bgButtonOtherApps");
		// The banner draws four app buttons in this order, two of them marked as coming soon.
		Assert.Equal(new[] { "Skeletal System", "Skeletal System Lite\n(available soon)", "Brain", "Brain Lite\n(available soon)" },
			GUI.drawn.Where(c => c.background != null && c.background.StartsWith("bgButtonBannerOtherApps")).Select(c => c.text));
		Press("Brain");
		Assert.Contains("OpenURL macappstore://itunes.apple.com/app/idYOUR_MAC_APP_ID_BRAIN", output.ToString());

		Press("CLOSE");
		Assert.Null(Control("Brain"));
	}

	[Fact]
	public void ABannerDisablesTheViewersButtons()
	{
		LoadViewer();
		Press("bgButtonOtherApps");

		// Under a banner the viewer's buttons are still drawn but disabled, and pressing section
		// then leaves the full heart visible.
		Assert.All(new[] { "bgButtonSection", "bgButtonPinsDisabled", "bgButtonFrameAllOn", "ANT", "POS" }, b => Assert.False(Control(b).enabled));
		Press("bgButtonSection");
		Assert.True(Item("1").activeInHierarchy);
	}

	[Fact]
	public void AWindowResizeMovesTheButtonsAndFullScreenRestoresTheDisplayResolution()
	{
		LoadViewer();

		Run("resize 1000 700");
		AssertAtTheEdges(1000f, 700f);

		Run("fullscreen");
		// Leaving windowed mode restores 1280 by 800 in full screen, and the buttons follow the
		// new size.
		Assert.Equal((1280, 800, true), (Screen.width, Screen.height, Screen.fullScreen));
		AssertAtTheEdges(1280f, 800f);
	}

	[Fact]
	public void TurningATouchDeviceLaysOutTheButtonsAgain()
	{
		LoadViewer("Android");

		Run("resize 1080 1920");

		AssertAtTheEdges(1080f, 1920f);
	}

	/// <summary>HOME sits in the bottom right corner, as far from the bottom as the pins button from the top.</summary>
	static void AssertAtTheEdges(float width, float height)
	{
		// The home button's right edge must equal the width, and its gap to the bottom must equal
		// the pins button's gap to the top; with height 700 and pins at y 20, home must end at
		// 680.
		Rect home = Control("bgButtonHome").rect;
		Assert.Equal(width, home.x + home.width, 3);
		Assert.Equal(height, home.y + home.height + Control("bgButtonPinsDisabled").rect.y, 3);
	}
}
