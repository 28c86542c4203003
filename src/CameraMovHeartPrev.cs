/*
 * Runs a Unity 3D heart viewer. OnGUI sizes and draws an immediate-mode interface each pass.
 * Update turns mouse and touch input into camera pans, zooms, picks and double-tap framing, and
 * LateUpdate animates framing moves and preset orientations. Start opens the dbAccess database,
 * collects the tagged model and pin objects, derives a UI scale from the screen, builds every
 * GUIStyle, then frames the whole model and shows the home screen. A family of helpers re-pivots
 * the scene by briefly reparenting ParentObj and the camera under CenterObj so a chosen point
 * lands at the origin, and the view presets rotate CenterObj. Static flags (showHome, the two
 * banner flags, the six view flags) gate both input and GUI, and buttonClicked carries a GUI press
 * from OnGUI into the next Update so scene input is skipped for that frame.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The static fields are public, so any script can read or write them, and their values are shared
/// by every instance of this class. Public instance fields are either inspector-tunable assets or
/// layout numbers computed at run time. Private fields carry input, selection and animation state
/// between frames.
/// </summary>
[Serializable]
public class CameraMovHeartPrev : MonoBehaviour
{
	/// <summary>
	/// Target camera z used by framing, wheel zoom and pan scaling. It starts at -20 and
	/// frameItemCamera sets it to minus a distance. Pan and zoom speeds multiply by -cameraPosZ, so
	/// motion per pixel grows the farther the camera is from the model.
	/// </summary>
	[NonSerialized]
	public static float cameraPosZ = -20f;

	/// <summary>
	/// True while the view is the whole-model framing set by frameAll. Any pan, pinch, wheel zoom
	/// or single-item framing clears it. OnGUI reads it to choose the Frame All button's
	/// highlighted background.
	/// </summary>
	[NonSerialized]
	public static bool allFramed = true;

	public Font font1;

	public Font font2;

	/// <summary>
	/// Holds the integer ratio Screen.width / Screen.height cast to this enum, as done in Awake and
	/// OnGUI. For example 1920/1080 gives 1 and 1080/1920 gives 0, so a change of value marks a
	/// portrait/landscape flip and triggers CalculateButtonsPos.
	/// </summary>
	public DeviceOrientation lastDeviceOrientation;

	/// <summary>
	/// Native desktop resolution captured in Awake. CalculateUiScale uses its height as the desktop
	/// UI reference, and Update re-applies it on entering full screen.
	/// </summary>
	public Resolution dispalyResolution;

	public int lastScreenWidth;

	public int lastScreenHeight;

	/// <summary>
	/// Latch for Update so the native resolution is re-applied only once per entry into full
	/// screen. It is cleared whenever the window leaves full screen.
	/// </summary>
	public bool fullScreenMode;

	/// <summary>
	/// Dpi reported by the screen, or 72 when the platform reports 0. Start uses it for the
	/// inch-based size estimates below.
	/// </summary>
	public float screenDpi;

	/// <summary>
	/// Start derives this from the physical size estimate; the derivation and a worked number are
	/// at its assignment there.
	/// </summary>
	public float deviceScreenFactor;

	public float deviceScreenSize;

	public float deviceScreenWidth;

	public float deviceScreenHeight;

	public float screenRes;

	/// <summary>
	/// Start assigns this from the platform (iOS or Android give true). Code that runs before that
	/// assignment, such as Awake and the first lines of Start, reads the serialized value instead.
	/// </summary>
	public bool isTouchDevice;

	/// <summary>
	/// True until the first framing move completes. While set, LateUpdate snaps the camera to its
	/// target instead of interpolating, then selects the anterior view and clears the flag. OnGUI
	/// also highlights the ANT button while it is set.
	/// </summary>
	private bool start;

	private float cameraDistMin;

	private float cameraDistMax;

	private Touch touch;

	private Touch touch1;

	private Touch touch2;

	/// <summary>
	/// Finger-to-finger vector this frame. prevTouchesDist rebuilds last frame's vector from
	/// position minus deltaPosition, and the difference in their lengths is the pinch amount.
	/// </summary>
	private Vector2 curTouchesDist;

	private Vector2 prevTouchesDist;

	/// <summary>
	/// Positive when the fingers move together, negative when they spread apart.
	/// </summary>
	private float deltaPinch;

	private float zoomSpeedTouch;

	private bool panCameraTouch;

	private Vector2 touchDeltaPosition;

	/// <summary>
	/// Pixels-to-world factor for two-finger pans and pinches. DragSpeedTouch recomputes it each
	/// time a two-finger gesture begins.
	/// </summary>
	private float dragSpeedTouch;

	private float zoomSpeedMouse;

	private float mousePosX;

	private float mousePosY;

	private float panSpeedMouse;

	private Vector3 lastMousePosition;

	private Vector3 deltaMousePosition;

	/// <summary>
	/// Number of clicks or lone-finger releases since firstTapTime. It is a float but only ever
	/// holds whole numbers. Two releases within tapDelay seconds form a double tap.
	/// </summary>
	private float tapsCount;

	private float firstTapTime;

	private float tapDelay;

	/// <summary>
	/// At most one of itemSelected and pinSelected is true, because each select method sets one and
	/// clears the other. A pick that hits nothing clears both, while deselectAll leaves them as
	/// they are.
	/// </summary>
	private bool itemSelected;

	private bool pinSelected;

	/// <summary>
	/// Last raycast result. selectHeartModel, selectHeartModelPin, FrameItem and centerSelectedObj
	/// all read it, so they act on the object under the most recent pick.
	/// </summary>
	private RaycastHit hit;

	/// <summary>
	/// World position of the last single model framed by FrameItem. centerLastSoloSelectedObj
	/// re-pivots around it.
	/// </summary>
	private Vector3 itemSoloSelectedPos;

	public string appId;

	public string manufacturerModel;

	public string manufacturer;

	public string DatabaseName;

	public dbAccess db;

	/// <summary>
	/// Tag of the last picked collider. It doubles as the table name passed to dbAccess, and in
	/// OnGUI it decides whether the model name or the pin name is shown.
	/// </summary>
	public string tableName;

	private string heartModelName;

	/// <summary>
	/// Parsed from the picked object's name, so objects tagged heartModels must be named by an
	/// integer id or int.Parse throws. The pin id below follows the same rule.
	/// </summary>
	private int heartModelId;

	private string heartModelIdString;

	private string pinName;

	private int heartModelPinId;

	private string heartModelPinIdString;

	/// <summary>
	/// Filled once in Start by tag. FindGameObjectsWithTag returns only active objects, so the
	/// array lists what was active at that moment. The bounds loops index element 0, so at least
	/// one tagged model must exist.
	/// </summary>
	private GameObject[] heartModelsArray;

	private GameObject[] pinsArray;

	/// <summary>
	/// Starts true, so the showHidePins call in Start flips it and hides every pin at launch.
	/// </summary>
	private bool pinsVisible;

	/// <summary>
	/// Set by any GUI button press in OnGUI and cleared at the end of LateUpdate. It makes the next
	/// Update skip all scene input.
	/// </summary>
	private bool buttonClicked;

	private string label;

	private int labelWidth;

	/// <summary>
	/// True when no item label should be drawn. The select methods clear it and deselectAll sets
	/// it.
	/// </summary>
	private bool noSelection;

	/// <summary>
	/// True while LateUpdate moves the camera toward cameraFrameItemX/Y and cameraPosZ. Picks,
	/// wheel zoom and a lone finger continuing a pan are ignored while it is set.
	/// </summary>
	private bool framingItem;

	private bool itemSolo;

	/// <summary>
	/// Set when FrameItem frames a single model or pin. While it is set, ending a pan does not move
	/// the pivot. A pick that hits nothing clears it.
	/// </summary>
	private bool selectedWithDoubleClick;

	/// <summary>
	/// cameraStartPos is where the framing lerp starts. cameraMovTime is the lerp's progress from 0
	/// to 1.
	/// </summary>
	private Vector3 cameraStartPos;

	private float cameraMovTime;

	private float cameraFrameItemX;

	private float cameraFrameItemY;

	private float vFOV;

	private float vFOVInRads;

	private float hFOVInRads;

	private float hFOV;

	/// <summary>
	/// World units added to each half-extent in frameItemCamera so a framed box does not touch the
	/// screen edge.
	/// </summary>
	private float boundingBoxMargin;

	private float itemHorizExtent;

	private float itemVertExtent;

	private float maxBoundingBoxX;

	private float minBoundingBoxX;

	private float maxBoundingBoxY;

	private float minBoundingBoxY;

	private float maxBoundingBoxZ;

	private float minBoundingBoxZ;

	private bool interfaceHidden;

	/// <summary>
	/// Alpha applied to every control OnGUI draws. GuiFadeOut and GuiFadeIn ease it toward 0 or 1.
	/// </summary>
	private float guiAlpha;

	private bool startGuiFadeOut;

	private bool startGuiFadeIn;

	/// <summary>
	/// Home screen flag. While true, OnGUI draws the full-screen home background with Start, Info
	/// and Help, and Update ignores scene input.
	/// </summary>
	[NonSerialized]
	public static bool showHome;

	public GUIStyle styleBoxHome;

	public Texture2D bgBoxHome;

	/// <summary>
	/// screenSmallerSide and uiScaleDimension come from CalculateUiScale, and the two button
	/// metrics below from CalculateButtonsSize. Almost every size and position in Start and
	/// CalculateButtonsPos is a multiple of these four.
	/// </summary>
	public float screenSmallerSide;

	public float uiScaleDimension;

	public float buttonsHeight;

	public float buttonsTopMargin;

	/// <summary>
	/// Width-to-height ratio for the rectangular side buttons. At a height of 100 they are 129
	/// wide.
	/// </summary>
	public float buttonsSizeRatio;

	private bool buttonHome;

	public GUIStyle styleButtonHome;

	public float styleButtonHome_width;

	public float styleButtonHome_height;

	public GUIContent buttonHomeText;

	public float styleButtonHomeMargin;

	public Texture2D bgButtonHome;

	public float buttonHomePosX;

	public float buttonHomePosY;

	public GUIStyle styleBoxDarkenScreen;

	public Texture2D bgBoxDarkenScreen;

	public GUIStyle styleBoxDarkenScreen2;

	public Texture2D bgBoxDarkenScreen2;

	private bool buttonStart;

	public GUIStyle styleButtonStart;

	public float styleButtonStart_width;

	public float styleButtonStart_height;

	public GUIContent buttonStartText;

	public float styleButtonStartMargin;

	public Texture2D bgButtonStart;

	public float buttonStartPosX;

	public float buttonStartPosY;

	private bool buttonFullVersion;

	public GUIStyle styleButtonFullVersion;

	public float styleButtonFullVersion_width;

	public float styleButtonFullVersion_height;

	public GUIContent buttonFullVersionText;

	public float styleButtonFullVersionMargin;

	public Texture2D bgButtonFullVersion;

	public float buttonFullVersionPosX;

	public float buttonFullVersionPosY;

	private bool buttonBannerFullVersion;

	public GUIStyle styleButtonBannerFullVersion;

	public float styleButtonBannerFullVersion_width;

	public float styleButtonBannerFullVersion_height;

	public Texture2D bgButtonBannerFullVersion;

	/// <summary>
	/// While this or showBannerOtherApps is true, Update ignores scene input and OnGUI draws the
	/// scene buttons disabled. Toggles such as frameAll, heartSection, showHidePins, Home and the
	/// view methods also return without acting.
	/// </summary>
	[NonSerialized]
	public static bool showBannerFullVersion;

	private bool buttonBannerFullVersionClose;

	private bool buttonOtherApps;

	/// <summary>
	/// While true, OnGUI covers the screen with an opaque grey layer and the four store rows. The
	/// early return in OnGUI depends on this flag being drawn last.
	/// </summary>
	[NonSerialized]
	public static bool showBannerOtherApps;

	public GUIStyle styleButtonOtherApps;

	public float styleButtonOtherApps_width;

	public float styleButtonOtherApps_height;

	public GUIContent buttonOtherAppsText;

	public float styleButtonOtherAppsMargin;

	public Texture2D bgButtonOtherApps;

	public float buttonOtherAppsPosX;

	public float buttonOtherAppsPosY;

	public GUIStyle styleBannerOtherAppsTitle;

	public float styleBannerOtherAppsTitle_width;

	public float styleBannerOtherAppsTitle_height;

	public GUIContent styleBannerOtherAppsTitleText;

	public float styleBannerOtherAppsTitleMargin;

	public float styleBannerOtherAppsTitlePosX;

	public float styleBannerOtherAppsTitlePosY;

	private bool buttonBannerOtherApps1;

	private bool buttonBannerOtherApps2;

	private bool buttonBannerOtherApps3;

	private bool buttonBannerOtherApps4;

	public GUIStyle styleButtonBannerOtherApps1;

	public GUIStyle styleButtonBannerOtherApps2;

	public GUIStyle styleButtonBannerOtherApps3;

	public GUIStyle styleButtonBannerOtherApps4;

	public float styleButtonBannerOtherApps_width;

	public float styleButtonBannerOtherApps_height;

	public GUIContent buttonBannerOtherAppsText1;

	public GUIContent buttonBannerOtherAppsText2;

	public GUIContent buttonBannerOtherAppsText3;

	public GUIContent buttonBannerOtherAppsText4;

	public Texture2D bgButtonBannerOtherApps1;

	public Texture2D bgButtonBannerOtherApps2;

	public Texture2D bgButtonBannerOtherApps3;

	public Texture2D bgButtonBannerOtherApps4;

	public float buttonBannerOtherAppsPosX1;

	public float buttonBannerOtherAppsPosY1;

	public float buttonBannerOtherAppsPosX2;

	public float buttonBannerOtherAppsPosY2;

	public float buttonBannerOtherAppsPosX3;

	public float buttonBannerOtherAppsPosY3;

	public float buttonBannerOtherAppsPosX4;

	public float buttonBannerOtherAppsPosY4;

	public float buttonBannerOtherAppsTopMargin;

	private bool buttonBannerOtherAppsClose;

	[NonSerialized]
	public static bool showInfo;

	private bool buttonInfo;

	public GUIStyle styleButtonInfo;

	public float styleButtonInfo_width;

	public float styleButtonInfo_height;

	public GUIContent buttonInfoText;

	public float styleButtonInfoMargin;

	public Texture2D bgButtonInfo;

	public float buttonInfoPosX;

	public float buttonInfoPosY;

	public GUIStyle styleBoxInfo;

	public float styleBoxInfo_width;

	public float styleBoxInfo_height;

	public Texture2D bgBoxInfo;

	public GUIStyle styleBoxInfoTitle;

	public float styleBoxInfoTitle_width;

	public float styleBoxInfoTitle_height;

	public GUIContent boxInfoTitleText;

	public float styleBoxInfoTitleMargin;

	public GUIStyle styleBoxInfoContent;

	public float styleBoxInfoContent_width;

	public float styleBoxInfoContent_height;

	public GUIContent boxInfoContentText;

	public float styleBoxInfoContentMargin;

	private bool buttonInfoClose;

	[NonSerialized]
	public static bool showHelp;

	private bool buttonHelp;

	public GUIStyle styleButtonHelp;

	public float styleButtonHelp_width;

	public float styleButtonHelp_height;

	public GUIContent buttonHelpText;

	public float styleButtonHelpMargin;

	public Texture2D bgButtonHelp;

	public float buttonHelpPosX;

	public float buttonHelpPosY;

	public GUIStyle styleBoxHelp;

	public float styleBoxHelp_width;

	public float styleBoxHelp_height;

	public Texture2D bgBoxHelp;

	public GUIStyle styleBoxHelpTitle;

	public float styleBoxHelpTitle_width;

	public float styleBoxHelpTitle_height;

	public GUIContent boxHelpTitleText;

	public float styleBoxHelpTitleMargin;

	public GUIStyle styleBoxHelpContent;

	public float styleBoxHelpContent_width;

	public float styleBoxHelpContent_height;

	public GUIContent boxHelpContentText;

	public float styleBoxHelpContentMargin;

	private bool buttonHelpClose;

	public GUIStyle styleButtonClose;

	public float styleButtonClose_width;

	public float styleButtonClose_height;

	public GUIContent buttonCloseText;

	public float styleButtonCloseMargin;

	public Texture2D bgButtonClose;

	private bool buttonPins;

	public GUIStyle styleButtonPins;

	public float styleButtonPins_width;

	public float styleButtonPins_height;

	public GUIContent buttonPinsText;

	public float styleButtonPinsMargin;

	public Texture2D bgButtonPins;

	public Texture2D bgButtonPinsOn;

	public Texture2D bgButtonPinsDisabled;

	public float buttonPinsPosX;

	public float buttonPinsPosY;

	private bool buttonFrameAll;

	public GUIStyle styleButtonFrameAll;

	public float styleButtonFrameAll_width;

	public float styleButtonFrameAll_height;

	public GUIContent buttonFrameAllText;

	public float styleButtonFrameAllMargin;

	public Texture2D bgButtonFrameAll;

	public Texture2D bgButtonFrameAllOn;

	public float buttonFrameAllPosX;

	public float buttonFrameAllPosY;

	private bool buttonSection;

	public GUIStyle styleButtonSection;

	public float styleButtonSection_width;

	public float styleButtonSection_height;

	public GUIContent buttonSectionText;

	public float styleButtonSectionMargin;

	public Texture2D bgButtonSection;

	public Texture2D bgButtonSectionOn;

	public float buttonSectionPosX;

	public float buttonSectionPosY;

	private GameObject heartFullModel;

	private GameObject heartSectionModel;

	private bool buttonAntView;

	private bool buttonPosView;

	private bool buttonLatView;

	private bool buttonMedView;

	private bool buttonSupView;

	private bool buttonInfView;

	public GUIContent buttonAntViewText;

	public GUIContent buttonPosViewText;

	public GUIContent buttonLatViewText;

	public GUIContent buttonMedViewText;

	public GUIContent buttonSupViewText;

	public GUIContent buttonInfViewText;

	public Texture2D bgButtonViewOn;

	public GUIStyle styleButtonView;

	public float styleButtonView_width;

	public float styleButtonView_height;

	public Texture2D bgButtonView;

	public GUIStyle styleButtonViewOn;

	[NonSerialized]
	public static bool orthoViewAni;

	[NonSerialized]
	public static float orthoViewTime;

	/// <summary>
	/// After any show*View call exactly one of the six view flags is true, because resetOrthoViews
	/// clears all six before one is set. LateUpdate reads them to pick the target rotation.
	/// </summary>
	[NonSerialized]
	public static bool antView;

	[NonSerialized]
	public static bool posView;

	[NonSerialized]
	public static bool latView;

	[NonSerialized]
	public static bool medView;

	[NonSerialized]
	public static bool supView;

	[NonSerialized]
	public static bool infView;

	public float buttonAntViewPosX;

	public float buttonAntViewPosY;

	public float buttonPosViewPosX;

	public float buttonPosViewPosY;

	public float buttonLatViewPosX;

	public float buttonLatViewPosY;

	public float buttonMedViewPosX;

	public float buttonMedViewPosY;

	public float buttonSupViewPosX;

	public float buttonSupViewPosY;

	public float buttonInfViewPosX;

	public float buttonInfViewPosY;

	public GUIStyle styleItemName;

	public Texture2D bgItemName;

	public Vector2 itemLabelSize;

	public float itemLabelWidth;

	public float itemLabelHeight;

	public float styleItemNameMargin;

	public float itemLabelPosX;

	public float itemLabelPosY;

	/// <summary>
	/// Per-instance defaults. Public serialized fields assigned here, such as DatabaseName,
	/// buttonsSizeRatio and the GUIContent labels, can be replaced by values stored with the
	/// component in the scene.
	/// </summary>
	public CameraMovHeartPrev()
	{
		start = true;
		cameraDistMin = -1f;
		cameraDistMax = -4f;
		// Tuning constants: the pinch zoom multiplier, the wheel zoom fraction per wheel unit, the
		// mouse pan factor, and the 0.4 s window within which a second release counts as a double
		// tap.
		zoomSpeedTouch = 3f;
		zoomSpeedMouse = 0.15f;
		panSpeedMouse = 0.34f;
		tapDelay = 0.4f;
		DatabaseName = "Heart.sqlite";
		pinsVisible = true;
		labelWidth = 100;
		noSelection = true;
		boundingBoxMargin = 0.1f;
		guiAlpha = 1f;
		styleBoxHome = new GUIStyle();
		buttonsSizeRatio = 1.29f;
		styleButtonHome = new GUIStyle();
		styleBoxDarkenScreen = new GUIStyle();
		styleBoxDarkenScreen2 = new GUIStyle();
		styleButtonStart = new GUIStyle();
		styleButtonFullVersion = new GUIStyle();
		styleButtonBannerFullVersion = new GUIStyle();
		styleButtonOtherApps = new GUIStyle();
		styleBannerOtherAppsTitle = new GUIStyle();
		styleButtonBannerOtherApps1 = new GUIStyle();
		styleButtonBannerOtherApps2 = new GUIStyle();
		styleButtonBannerOtherApps3 = new GUIStyle();
		styleButtonBannerOtherApps4 = new GUIStyle();
		styleButtonInfo = new GUIStyle();
		buttonInfoText = new GUIContent("INFO");
		styleBoxInfo = new GUIStyle();
		styleBoxInfoTitle = new GUIStyle();
		styleBoxInfoContent = new GUIStyle();
		styleButtonHelp = new GUIStyle();
		buttonHelpText = new GUIContent("HELP");
		styleBoxHelp = new GUIStyle();
		styleBoxHelpTitle = new GUIStyle();
		styleBoxHelpContent = new GUIStyle();
		styleButtonClose = new GUIStyle();
		buttonCloseText = new GUIContent("CLOSE");
		styleButtonPins = new GUIStyle();
		styleButtonFrameAll = new GUIStyle();
		buttonFrameAllText = new GUIContent("FRAME\nALL");
		styleButtonSection = new GUIStyle();
		buttonAntViewText = new GUIContent("ANT");
		buttonPosViewText = new GUIContent("POS");
		buttonLatViewText = new GUIContent("LAT");
		buttonMedViewText = new GUIContent("MED");
		buttonSupViewText = new GUIContent("SUP");
		buttonInfViewText = new GUIContent("INF");
		styleButtonView = new GUIStyle();
		styleButtonViewOn = new GUIStyle();
		styleItemName = new GUIStyle();
	}

	public virtual void Awake()
	{
		// On desktop this switches to the monitor's native resolution in full screen before any
		// Start runs. fullScreenMode stays false, so Update's latch can still fire once later.
		if (!isTouchDevice)
		{
			dispalyResolution = Screen.currentResolution;
			Screen.SetResolution(dispalyResolution.width, dispalyResolution.height, true);
			fullScreenMode = false;
		}
		// Stores the integer width/height ratio (see the field) so OnGUI can detect a
		// portrait/landscape flip.
		lastDeviceOrientation = (DeviceOrientation)(Screen.width / Screen.height);
	}

	public virtual void Start()
	{
		// Remembers the window size so Update can detect resizes. This branch still uses the
		// serialized isTouchDevice, because the platform check comes further down.
		if (!isTouchDevice)
		{
			lastScreenWidth = Screen.width;
			lastScreenHeight = Screen.height;
		}
		// The connection stays open for the component's lifetime and is closed in OnDestroy. Every
		// later name lookup goes through it.
		db = new dbAccess();
		db.OpenDB(DatabaseName);
		screenDpi = Screen.dpi;
		// Some platforms report 0 dpi; 72 is used instead so the inch values below stay finite.
		if (Screen.dpi == 0)
		{
			screenDpi = 72f;
		}
		deviceScreenWidth = (float)Screen.width / screenDpi;
		deviceScreenHeight = (float)Screen.height / screenDpi;
		// Example: 1920x1080 at 96 dpi gives 20 by 11.25 inches and a geometric-mean size of 15.
		// deviceScreenFactor is then 96 * (15 + 4) / 3382, about 0.54. screenRes is simply the
		// pixel count.
		deviceScreenSize = Mathf.Sqrt(deviceScreenWidth * deviceScreenHeight);
		deviceScreenFactor = screenDpi * (deviceScreenSize + 4f);
		deviceScreenFactor /= 3382f;
		screenRes = (float)Screen.width * (float)Screen.height;
		heartModelsArray = GameObject.FindGameObjectsWithTag("heartModels");
		pinsArray = GameObject.FindGameObjectsWithTag("heartModel_pins");
		// Paints every model white and every pin orange. deselectAll restores these same colors,
		// and a pick tints the chosen object dark grey.
		for (int i = 0; i < heartModelsArray.Length; i++)
		{
			heartModelsArray[i].renderer.material.color = new Color(1f, 1f, 1f);
		}
		for (int j = 0; j < pinsArray.Length; j++)
		{
			pinsArray[j].renderer.material.color = new Color(1f, 0.7f, 0f);
		}
		// pinsVisible starts true, so this call hides all pins at launch. No banner is open yet,
		// so the guard inside does not block it.
		showHidePins();
		// Touch mode is decided only by platform here, overriding the serialized value for
		// everything that follows.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			isTouchDevice = true;
		}
		else
		{
			isTouchDevice = false;
		}
		Camera.main.transform.position = new Vector3(0f, 0f, cameraPosZ);
		// Order matters here. CalculateUiScale sets screenSmallerSide and uiScaleDimension,
		// CalculateButtonsSize derives buttonsHeight from them, and every style size below depends
		// on one of those values.
		CalculateUiScale();
		CalculateButtonsSize();
		styleButtonHome_height = buttonsHeight;
		styleButtonHome_width = styleButtonHome_height * buttonsSizeRatio;
		styleButtonHome.normal.background = bgButtonHome;
		// A 1x1 texture with one color serves as a flat background once Apply uploads the pixel.
		// The 70% black layer dims the scene behind dialogs and banners. The opaque grey one
		// covers it behind the other-apps list.
		bgBoxDarkenScreen = new Texture2D(1, 1);
		styleBoxDarkenScreen.normal.background = bgBoxDarkenScreen;
		bgBoxDarkenScreen.SetPixel(1, 1, new Color(0f, 0f, 0f, 0.7f));
		bgBoxDarkenScreen.Apply();
		bgBoxDarkenScreen2 = new Texture2D(1, 1);
		styleBoxDarkenScreen2.normal.background = bgBoxDarkenScreen2;
		bgBoxDarkenScreen2.SetPixel(1, 1, new Color(0.4f, 0.4f, 0.4f, 1f));
		bgBoxDarkenScreen2.Apply();
		styleButtonStart_height = buttonsHeight;
		styleButtonStart_width = styleButtonStart_height;
		styleButtonStart.normal.background = bgButtonStart;
		styleButtonInfo_height = buttonsHeight;
		styleButtonInfo_width = styleButtonInfo_height;
		styleButtonInfo.fontSize = (int)(buttonsHeight * 0.22f);
		styleButtonInfo.font = font1;
		styleButtonInfoMargin = buttonsHeight * 0.3f;
		// Shrinks the font one point per pass until the label plus margin fits the square button.
		// For example, with buttonsHeight 166 the button is 166 wide, the margin is about 50 and
		// the font starts at 36.
		while (styleButtonInfo_width < styleButtonInfo.CalcSize(buttonInfoText).x + styleButtonInfoMargin)
		{
			styleButtonInfo.fontSize--;
		}
		styleButtonInfo.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonInfo.alignment = TextAnchor.MiddleCenter;
		// contentOffset is a struct, so it is copied, edited and written back. The x offset set
		// here is zero.
		Vector2 contentOffset = styleButtonInfo.contentOffset;
		contentOffset.x = buttonsHeight * 0f;
		styleButtonInfo.contentOffset = contentOffset;
		styleButtonInfo.normal.background = bgButtonInfo;
		// The Info box is 95% by 88% of uiScaleDimension. Its content area is whatever remains
		// below the title strip, which is 16% of uiScaleDimension tall.
		styleBoxInfo_width = uiScaleDimension * 0.95f;
		styleBoxInfo_height = uiScaleDimension * 0.88f;
		bgBoxInfo = new Texture2D(1, 1);
		styleBoxInfo.normal.background = bgBoxInfo;
		bgBoxInfo.SetPixel(1, 1, new Color(0.5f, 0.5f, 0.5f, 0.8f));
		bgBoxInfo.Apply();
		boxInfoTitleText = new GUIContent("INFO");
		styleBoxInfoTitle_width = styleBoxInfo_width;
		styleBoxInfoTitle_height = uiScaleDimension * 0.16f;
		styleBoxInfoTitle.fontSize = (int)(uiScaleDimension * 0.06f);
		styleBoxInfoTitle.normal.textColor = new Color(1f, 0.7f, 0f);
		styleBoxInfoTitle.alignment = TextAnchor.MiddleCenter;
		styleBoxInfoTitle.font = font1;
		string appName = "HEART - 3D Atlas of Anatomy Lite";
		string appVersion = "1.0";
		boxInfoContentText = new GUIContent(appName + "\nVersion: " + appVersion + "\n\nDeveloped by:\nNorthbeam Media S.r.l.\nAlex Carter - Jamie Lane - Robin Hale\n\nMedical Consultancy:\nDr. Morgan Reed - Dr. Taylor Quinn\n\n\nCopyright © 2014 Northbeam Media S.r.l.\nAll rights reserved");
		styleBoxInfoContent_width = styleBoxInfo_width;
		styleBoxInfoContent_height = styleBoxInfo_height - styleBoxInfoTitle_height;
		styleBoxInfoContent.fontSize = (int)(uiScaleDimension * 0.035f);
		styleBoxInfoContent.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleBoxInfoContent.alignment = TextAnchor.UpperLeft;
		styleBoxInfoContent.font = font2;
		// Content padding is 3% of uiScaleDimension on the left, right and bottom, and 1% on top.
		styleBoxInfoContent.padding = new RectOffset((int)(uiScaleDimension * 0.03f), (int)(uiScaleDimension * 0.03f), (int)(uiScaleDimension * 0.01f), (int)(uiScaleDimension * 0.03f));
		styleButtonHelp_height = buttonsHeight;
		styleButtonHelp_width = styleButtonHelp_height;
		styleButtonHelp.fontSize = (int)(buttonsHeight * 0.22f);
		styleButtonHelp.font = font1;
		styleButtonHelpMargin = buttonsHeight * 0.3f;
		while (styleButtonHelp_width < styleButtonHelp.CalcSize(buttonHelpText).x + styleButtonHelpMargin)
		{
			styleButtonHelp.fontSize--;
		}
		styleButtonHelp.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonHelp.alignment = TextAnchor.MiddleCenter;
		Vector2 contentOffset2 = styleButtonHelp.contentOffset;
		contentOffset2.x = buttonsHeight * 0f;
		styleButtonHelp.contentOffset = contentOffset2;
		styleButtonHelp.normal.background = bgButtonHelp;
		// The Help box is square on touch devices and nearly twice as wide on desktop, where the
		// instructions are longer.
		if (isTouchDevice)
		{
			styleBoxHelp_width = uiScaleDimension * 0.7f;
			styleBoxHelp_height = uiScaleDimension * 0.7f;
		}
		else
		{
			styleBoxHelp_width = uiScaleDimension * 1.3f;
			styleBoxHelp_height = uiScaleDimension * 0.7f;
		}
		bgBoxHelp = new Texture2D(1, 1);
		styleBoxHelp.normal.background = bgBoxHelp;
		bgBoxHelp.SetPixel(1, 1, new Color(0.5f, 0.5f, 0.5f, 0.8f));
		bgBoxHelp.Apply();
		boxHelpTitleText = new GUIContent("HELP");
		styleBoxHelpTitle_width = styleBoxHelp_width;
		styleBoxHelpTitle_height = uiScaleDimension * 0.16f;
		styleBoxHelpTitle.fontSize = (int)(uiScaleDimension * 0.06f);
		styleBoxHelpTitle.normal.textColor = new Color(1f, 0.7f, 0f);
		styleBoxHelpTitle.alignment = TextAnchor.MiddleCenter;
		styleBoxHelpTitle.font = font1;
		// The text describes touch gestures or mouse and trackpad input, matching the two input
		// paths in Update.
		if (isTouchDevice)
		{
			boxHelpContentText = new GUIContent("Drag with one finger to rotate\n\nDrag with two fingers to pan\n\nPinch to zoom\n\nTap object or pin to show the name\n\nDouble tap object or pin to frame it");
		}
		else
		{
			boxHelpContentText = new GUIContent("Left click (mouse) / One finger click (trackpad) and drag to rotate\n\nRight click or left click + ctrl (mouse) / Two fingers click (trackpad) and drag to pan\n\nScroll (mouse) / Drag with to fingers (trackpad) to zoom\n\nClick object or pin to show the name\n\nDouble click object or pin to frame it");
		}
		styleBoxHelpContent_width = styleBoxHelp_width;
		styleBoxHelpContent_height = styleBoxHelp_height - styleBoxHelpTitle_height;
		styleBoxHelpContent.fontSize = (int)(uiScaleDimension * 0.035f);
		styleBoxHelpContent.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleBoxHelpContent.alignment = TextAnchor.UpperLeft;
		styleBoxHelpContent.font = font2;
		styleBoxHelpContent.padding = new RectOffset((int)(uiScaleDimension * 0.03f), (int)(uiScaleDimension * 0.03f), (int)(uiScaleDimension * 0.01f), (int)(uiScaleDimension * 0.03f));
		// The shared Close button is 24% by 12% of uiScaleDimension, and its font shrinks until
		// the text plus a 4% margin fits.
		styleButtonClose_width = uiScaleDimension * 0.24f;
		styleButtonClose_height = uiScaleDimension * 0.12f;
		styleButtonClose.font = font1;
		styleButtonClose.fontSize = (int)(uiScaleDimension * 0.04f);
		styleButtonCloseMargin = uiScaleDimension * 0.04f;
		while (styleButtonClose_width < styleButtonClose.CalcSize(buttonCloseText).x + styleButtonCloseMargin)
		{
			styleButtonClose.fontSize--;
		}
		styleButtonClose.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonClose.alignment = TextAnchor.MiddleCenter;
		bgButtonClose = new Texture2D(1, 1);
		styleButtonClose.normal.background = bgButtonClose;
		bgButtonClose.SetPixel(1, 1, new Color(0.5f, 0.5f, 0.5f, 0.8f));
		bgButtonClose.Apply();
		// The three right-hand buttons share buttonsHeight and the 1.29 width ratio.
		// CalculateButtonsPos stacks them from the top.
		styleButtonPins_height = buttonsHeight;
		styleButtonPins_width = styleButtonPins_height * buttonsSizeRatio;
		styleButtonPins.alignment = TextAnchor.MiddleCenter;
		styleButtonFrameAll_height = buttonsHeight;
		styleButtonFrameAll_width = styleButtonFrameAll_height * buttonsSizeRatio;
		styleButtonSection_height = buttonsHeight;
		styleButtonSection_width = styleButtonSection_height * buttonsSizeRatio;
		// GameObject.Find returns only active objects, so both heart models must be looked up
		// before Hea_M2 is deactivated. heartSection later swaps which one is active.
		heartFullModel = GameObject.Find("Hea_M1");
		heartSectionModel = GameObject.Find("Hea_M2");
		heartSectionModel.SetActive(false);
		styleButtonFullVersion.normal.background = bgButtonFullVersion;
		// Promo buttons keep their texture's width-to-height ratio. On desktop they are twice
		// buttonsHeight tall.
		if (isTouchDevice)
		{
			styleButtonFullVersion_height = buttonsHeight;
			styleButtonFullVersion_width = styleButtonFullVersion_height * ((float)bgButtonFullVersion.width / bgButtonFullVersion.height);
		}
		else
		{
			styleButtonFullVersion_height = buttonsHeight * 2f;
			styleButtonFullVersion_width = styleButtonFullVersion_height * ((float)bgButtonFullVersion.width / bgButtonFullVersion.height);
		}
		// The full-version banner is 95% of uiScaleDimension wide with a 1.57:1 width-to-height
		// ratio.
		styleButtonBannerFullVersion_width = uiScaleDimension * 0.95f;
		styleButtonBannerFullVersion_height = styleButtonBannerFullVersion_width / 1.57f;
		styleButtonBannerFullVersion.normal.background = bgButtonBannerFullVersion;
		styleButtonOtherApps.normal.background = bgButtonOtherApps;
		if (isTouchDevice)
		{
			styleButtonOtherApps_height = buttonsHeight;
			styleButtonOtherApps_width = styleButtonOtherApps_height * ((float)bgButtonOtherApps.width / bgButtonOtherApps.height);
		}
		else
		{
			styleButtonOtherApps_height = buttonsHeight * 2f;
			styleButtonOtherApps_width = styleButtonOtherApps_height * ((float)bgButtonOtherApps.width / bgButtonOtherApps.height);
		}
		styleButtonBannerOtherApps1.normal.background = bgButtonBannerOtherApps1;
		styleButtonBannerOtherApps2.normal.background = bgButtonBannerOtherApps2;
		styleButtonBannerOtherApps3.normal.background = bgButtonBannerOtherApps3;
		styleButtonBannerOtherApps4.normal.background = bgButtonBannerOtherApps4;
		// The other-apps list takes 13% of the smaller screen side as top margin and splits the
		// rest into four equal rows. For example, a smaller side of 1080 gives a margin of 140.4
		// and rows 234.9 tall. Row width follows the first row texture's aspect.
		buttonBannerOtherAppsTopMargin = screenSmallerSide * 0.13f;
		styleButtonBannerOtherApps_height = (screenSmallerSide - buttonBannerOtherAppsTopMargin) / 4f;
		styleButtonBannerOtherApps_width = styleButtonBannerOtherApps_height * ((float)bgButtonBannerOtherApps1.width / bgButtonBannerOtherApps1.height);
		buttonBannerOtherAppsText1 = new GUIContent("Skeletal System");
		// On iOS and macOS the lite entries carry a second text line; every other platform shows
		// the plain name.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXPlayer)
		{
			buttonBannerOtherAppsText2 = new GUIContent("Skeletal System Lite");
		}
		else
		{
			buttonBannerOtherAppsText2 = new GUIContent("Skeletal System Lite\n(available soon)");
		}
		buttonBannerOtherAppsText3 = new GUIContent("Brain");
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXPlayer)
		{
			buttonBannerOtherAppsText4 = new GUIContent("Brain Lite");
		}
		else
		{
			buttonBannerOtherAppsText4 = new GUIContent("Brain Lite\n(available soon)");
		}
		// Each row style uses a font at 19% of row height, left-aligned, with the text starting
		// 1.3 row heights in from the row's left edge.
		styleButtonBannerOtherApps1.fontSize = (int)(styleButtonBannerOtherApps_height * 0.19f);
		styleButtonBannerOtherApps1.font = font1;
		styleButtonBannerOtherApps1.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonBannerOtherApps1.alignment = TextAnchor.MiddleLeft;
		Vector2 contentOffset3 = styleButtonBannerOtherApps1.contentOffset;
		contentOffset3.x = styleButtonBannerOtherApps_height * 1.3f;
		styleButtonBannerOtherApps1.contentOffset = contentOffset3;
		styleButtonBannerOtherApps2.fontSize = (int)(styleButtonBannerOtherApps_height * 0.19f);
		styleButtonBannerOtherApps2.font = font1;
		styleButtonBannerOtherApps2.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonBannerOtherApps2.alignment = TextAnchor.MiddleLeft;
		Vector2 contentOffset4 = styleButtonBannerOtherApps2.contentOffset;
		contentOffset4.x = styleButtonBannerOtherApps_height * 1.3f;
		styleButtonBannerOtherApps2.contentOffset = contentOffset4;
		styleButtonBannerOtherApps3.fontSize = (int)(styleButtonBannerOtherApps_height * 0.19f);
		styleButtonBannerOtherApps3.font = font1;
		styleButtonBannerOtherApps3.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonBannerOtherApps3.alignment = TextAnchor.MiddleLeft;
		Vector2 contentOffset5 = styleButtonBannerOtherApps3.contentOffset;
		contentOffset5.x = styleButtonBannerOtherApps_height * 1.3f;
		styleButtonBannerOtherApps3.contentOffset = contentOffset5;
		styleButtonBannerOtherApps4.fontSize = (int)(styleButtonBannerOtherApps_height * 0.19f);
		styleButtonBannerOtherApps4.font = font1;
		styleButtonBannerOtherApps4.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonBannerOtherApps4.alignment = TextAnchor.MiddleLeft;
		Vector2 contentOffset6 = styleButtonBannerOtherApps4.contentOffset;
		contentOffset6.x = styleButtonBannerOtherApps_height * 1.3f;
		styleButtonBannerOtherApps4.contentOffset = contentOffset6;
		// The title font is 23% of row height. Its size is measured from the text so
		// CalculateButtonsPos can centre it.
		styleBannerOtherAppsTitleText = new GUIContent("3D ATLAS of ANATOMY");
		styleBannerOtherAppsTitle.fontSize = (int)(styleButtonBannerOtherApps_height * 0.23f);
		styleBannerOtherAppsTitle.normal.textColor = new Color(1f, 0.7f, 0f);
		styleBannerOtherAppsTitle.alignment = TextAnchor.MiddleCenter;
		styleBannerOtherAppsTitle.font = font1;
		styleBannerOtherAppsTitle_width = styleBannerOtherAppsTitle.CalcSize(styleBannerOtherAppsTitleText).x;
		styleBannerOtherAppsTitle_height = styleBannerOtherAppsTitle.CalcSize(styleBannerOtherAppsTitleText).y;
		// Both view button styles use a font at 24% of buttonsHeight with text nudged left by a
		// tenth of buttonsHeight. The ON style differs only in orange text and its own background.
		styleButtonView_height = buttonsHeight;
		styleButtonView_width = styleButtonView_height * buttonsSizeRatio;
		styleButtonView.fontSize = (int)(buttonsHeight * 0.24f);
		styleButtonView.font = font1;
		styleButtonView.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		styleButtonView.alignment = TextAnchor.MiddleCenter;
		Vector2 contentOffset7 = styleButtonView.contentOffset;
		contentOffset7.x = buttonsHeight * -0.1f;
		styleButtonView.contentOffset = contentOffset7;
		styleButtonView.normal.background = bgButtonView;
		styleButtonViewOn.fontSize = (int)(buttonsHeight * 0.24f);
		styleButtonViewOn.font = font1;
		styleButtonViewOn.normal.textColor = new Color(1f, 0.7f, 0f, 1f);
		styleButtonViewOn.alignment = TextAnchor.MiddleCenter;
		Vector2 contentOffset8 = styleButtonViewOn.contentOffset;
		contentOffset8.x = buttonsHeight * -0.1f;
		styleButtonViewOn.contentOffset = contentOffset8;
		styleButtonViewOn.normal.background = bgButtonViewOn;
		styleItemName.alignment = TextAnchor.MiddleCenter;
		styleItemName.font = font2;
		bgItemName = new Texture2D(1, 1);
		styleItemName.normal.background = bgItemName;
		bgItemName.SetPixel(1, 1, new Color(0.9f, 0.9f, 0.9f, 0.9f));
		bgItemName.Apply();
		// On desktop the item label is uiScaleDimension wide. On touch it spans the smaller side
		// minus two button heights and 5% of uiScaleDimension, which keeps it clear of the side
		// button columns.
		if (!isTouchDevice)
		{
			itemLabelWidth = uiScaleDimension;
		}
		else
		{
			itemLabelWidth = screenSmallerSide - buttonsHeight * 2f - uiScaleDimension * 0.05f;
		}
		// The label is a tenth of uiScaleDimension tall. OnGUI starts its font at 34% of that
		// height.
		itemLabelHeight = uiScaleDimension / 10f;
		styleItemName.alignment = TextAnchor.MiddleCenter;
		styleItemNameMargin = buttonsHeight * 0.2f;
		// Positions need every width computed above, so they come last. frameAll then starts the
		// first framing, which is snapped because start is still true, and Home raises the home
		// screen over it.
		CalculateButtonsPos();
		frameAll();
		Home();
	}

	public virtual void OnDestroy()
	{
		// Closes the database opened in Start.
		db.CloseDB();
	}

	public virtual void GuiFadeOut()
	{
		// Exponential ease toward 0: each frame covers deltaTime*10 of the remaining gap, about a
		// sixth at 60 fps. From 1, alpha drops below 0.01 after roughly 25 frames, and the fade
		// stops there. Only StartApp clears interfaceHidden, which is set here.
		interfaceHidden = true;
		guiAlpha = Mathf.Lerp(guiAlpha, 0f, Time.deltaTime * 10f);
		if (guiAlpha <= 0.01f)
		{
			startGuiFadeOut = false;
		}
	}

	public virtual void GuiFadeIn()
	{
		// Eases toward 1 by deltaTime*6 of the gap per frame, 0.1 at 60 fps. The gap shrinks as
		// 0.9^n and falls under 0.01 after about 44 frames.
		guiAlpha = Mathf.Lerp(guiAlpha, 1f, Time.deltaTime * 6f);
		if (guiAlpha >= 0.99f)
		{
			startGuiFadeIn = false;
		}
	}

	public virtual void CalculateUiScale()
	{
		// On touch devices the smaller screen side is the base. If that side is over 4 inches, the
		// base is divided by 1.5: for example 1536 px at 264 dpi is 5.8 in, giving 1024. An
		// unknown dpi of 0 keeps the full side.
		if (isTouchDevice)
		{
			if (Screen.width > Screen.height)
			{
				screenSmallerSide = Screen.height;
			}
			else
			{
				screenSmallerSide = Screen.width;
			}
			if (Screen.dpi > 0)
			{
				float smallerSideInches = screenSmallerSide / Screen.dpi;
				if (smallerSideInches > 4f)
				{
					uiScaleDimension = screenSmallerSide / 1.5f;
				}
				else
				{
					uiScaleDimension = screenSmallerSide;
				}
			}
			else
			{
				uiScaleDimension = screenSmallerSide;
			}
		}
		else
		{
			// On desktop the scale follows the native display height captured in Awake, not the
			// window. A 1080 display therefore gives about 568 whatever the window size.
			Debug.Log("Screen.height:" + Screen.height);
			Debug.Log("dispalyResolution.height:" + dispalyResolution.height);
			screenSmallerSide = dispalyResolution.height;
			uiScaleDimension = screenSmallerSide / 1.9f;
		}
	}

	public virtual void CalculateButtonsSize()
	{
		// The top margin is 1/120 of the smaller side. buttonsHeight fits six stacked buttons plus
		// a margin above and below into uiScaleDimension. For example, at 1080 on desktop the
		// margin is 9 and the height is (568.4 - 18) / 6, about 91.7.
		buttonsTopMargin = screenSmallerSide / 120f;
		buttonsHeight = (uiScaleDimension - buttonsTopMargin * 2f) / 6f;
	}

	public virtual void CalculateButtonsPos()
	{
		// GUI coordinates start at the top-left. Start and Home share the bottom-right corner but
		// never show together. Info and Help sit side by side at the bottom-left. Pins, Section
		// and Frame All stack on the right in rows 0, 1 and 2, and the six view buttons stack on
		// the left in rows 0 to 5.
		buttonStartPosX = (float)Screen.width - styleButtonStart_width;
		buttonStartPosY = (float)Screen.height - (buttonsTopMargin + buttonsHeight);
		buttonInfoPosX = 0f;
		buttonInfoPosY = (float)Screen.height - (buttonsTopMargin + buttonsHeight);
		buttonHelpPosX = styleButtonInfo_width;
		buttonHelpPosY = (float)Screen.height - (buttonsTopMargin + buttonsHeight);
		buttonHomePosX = (float)Screen.width - styleButtonHome_width;
		buttonHomePosY = (float)Screen.height - (buttonsTopMargin + buttonsHeight);
		buttonPinsPosX = (float)Screen.width - styleButtonPins_width;
		buttonPinsPosY = buttonsTopMargin;
		buttonFrameAllPosX = (float)Screen.width - styleButtonFrameAll_width;
		buttonFrameAllPosY = buttonsTopMargin + buttonsHeight * 2f;
		buttonSectionPosX = (float)Screen.width - styleButtonSection_width;
		buttonSectionPosY = buttonsTopMargin + buttonsHeight;
		// The full-version button's right edge lands half its width left of centre. The other-apps
		// button starts a quarter of its width left of centre.
		buttonFullVersionPosX = (float)Screen.width / 2f - styleButtonFullVersion_width * 1.5f;
		buttonFullVersionPosY = (float)Screen.height - styleButtonFullVersion_height - buttonsTopMargin;
		buttonOtherAppsPosX = (float)Screen.width / 2f - styleButtonOtherApps_width / 4f;
		buttonOtherAppsPosY = (float)Screen.height - styleButtonOtherApps_height - buttonsTopMargin;
		// The four list rows stack from H/2 - 2h + m/2. Because 4h + m equals the smaller side, on
		// a landscape screen the first row starts at y = m and the last ends exactly at the bottom
		// edge.
		buttonBannerOtherAppsPosX1 = (float)Screen.width / 2f - styleButtonBannerOtherApps_width / 2f;
		buttonBannerOtherAppsPosY1 = (float)Screen.height / 2f - styleButtonBannerOtherApps_height * 2f + buttonBannerOtherAppsTopMargin / 2f;
		buttonBannerOtherAppsPosX2 = buttonBannerOtherAppsPosX1;
		buttonBannerOtherAppsPosY2 = (float)Screen.height / 2f - styleButtonBannerOtherApps_height * 1f + buttonBannerOtherAppsTopMargin / 2f;
		buttonBannerOtherAppsPosX3 = buttonBannerOtherAppsPosX1;
		buttonBannerOtherAppsPosY3 = (float)Screen.height / 2f + styleButtonBannerOtherApps_height * 0f + buttonBannerOtherAppsTopMargin / 2f;
		buttonBannerOtherAppsPosX4 = buttonBannerOtherAppsPosX1;
		buttonBannerOtherAppsPosY4 = (float)Screen.height / 2f + styleButtonBannerOtherApps_height * 1f + buttonBannerOtherAppsTopMargin / 2f;
		styleBannerOtherAppsTitlePosX = (float)Screen.width / 2f - styleBannerOtherAppsTitle_width / 2f;
		// The title sits above the first row, separated by a sixth of a row height.
		styleBannerOtherAppsTitlePosY = buttonBannerOtherAppsPosY1 - styleBannerOtherAppsTitle_height - styleButtonBannerOtherApps_height / 6f;
		buttonAntViewPosX = 0f;
		buttonAntViewPosY = buttonsTopMargin;
		buttonPosViewPosX = 0f;
		buttonPosViewPosY = buttonsTopMargin + buttonsHeight * 1f;
		buttonLatViewPosX = 0f;
		buttonLatViewPosY = buttonsTopMargin + buttonsHeight * 2f;
		buttonMedViewPosX = 0f;
		buttonMedViewPosY = buttonsTopMargin + buttonsHeight * 3f;
		buttonSupViewPosX = 0f;
		buttonSupViewPosY = buttonsTopMargin + buttonsHeight * 4f;
		buttonInfViewPosX = 0f;
		buttonInfViewPosY = buttonsTopMargin + buttonsHeight * 5f;
		// The label is centred horizontally at the top edge. Screen.width / 2 is integer division,
		// so odd widths round down.
		itemLabelPosX = Screen.width / 2 - itemLabelWidth / 2;
		itemLabelPosY = 0f;
	}

	public virtual void OnGUI()
	{
		// A change in the integer width/height ratio means the screen flipped orientation, so
		// positions are recomputed. Sizes are left as they are.
		if (Screen.width / Screen.height != (int)lastDeviceOrientation)
		{
			lastDeviceOrientation = (DeviceOrientation)(Screen.width / Screen.height);
			CalculateButtonsPos();
		}
		// Setting GUI.color alpha fades every control drawn after this point by guiAlpha.
		float a = guiAlpha;
		Color color = GUI.color;
		color.a = a;
		GUI.color = color;
		// Scene controls are drawn unless the home screen is up with the interface hidden. Home
		// sets both flags, so the home screen hides them.
		if (!(showHome && interfaceHidden))
		{
			buttonHomeText = new GUIContent("HOME");
			buttonHome = GUI.Button(new Rect(buttonHomePosX, buttonHomePosY, styleButtonHome_width, styleButtonHome_height), string.Empty, styleButtonHome);
			if (buttonHome)
			{
				Home();
				buttonClicked = true;
			}
			// An open banner disables the scene buttons below. GUI.enabled is restored before the
			// two promo buttons.
			if (!showBannerFullVersion && !showBannerOtherApps)
			{
				GUI.enabled = true;
			}
			else
			{
				GUI.enabled = false;
			}
			if (!pinsVisible)
			{
				styleButtonPins.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
				styleButtonPins.normal.background = bgButtonPinsDisabled;
			}
			else
			{
				styleButtonPins.normal.textColor = new Color(1f, 0.7f, 0f);
				styleButtonPins.normal.background = bgButtonPinsDisabled;
			}
			buttonPins = GUI.Button(new Rect(buttonPinsPosX, buttonPinsPosY, styleButtonPins_width, styleButtonPins_height), string.Empty, styleButtonPins);
			if (buttonPins)
			{
				showHidePins();
				buttonClicked = true;
			}
			// The Frame All background shows whether the current view is the whole-model framing.
			if (!allFramed)
			{
				styleButtonFrameAll.normal.background = bgButtonFrameAll;
			}
			else
			{
				styleButtonFrameAll.normal.background = bgButtonFrameAllOn;
			}
			buttonFrameAll = GUI.Button(new Rect(buttonFrameAllPosX, buttonFrameAllPosY, styleButtonFrameAll_width, styleButtonFrameAll_height), string.Empty, styleButtonFrameAll);
			if (buttonFrameAll)
			{
				frameAll();
				buttonClicked = true;
			}
			// The Section background shows which heart model is active.
			if (heartFullModel.activeSelf)
			{
				styleButtonSection.normal.background = bgButtonSection;
			}
			else
			{
				styleButtonSection.normal.background = bgButtonSectionOn;
			}
			// On each pass, shrinks the section font while its text plus margin is wider than the
			// button.
			while (styleButtonSection_width < styleButtonSection.CalcSize(buttonSectionText).x + styleButtonSectionMargin)
			{
				styleButtonSection.fontSize--;
			}
			buttonSection = GUI.Button(new Rect(buttonSectionPosX, buttonSectionPosY, styleButtonSection_width, styleButtonSection_height), string.Empty, styleButtonSection);
			if (buttonSection)
			{
				heartSection();
				buttonClicked = true;
			}
			// start keeps ANT highlighted before the first LateUpdate sets antView.
			if (antView || start)
			{
				buttonAntView = GUI.Button(new Rect(buttonAntViewPosX, buttonAntViewPosY, styleButtonView_width, styleButtonView_height), buttonAntViewText, styleButtonViewOn);
			}
			else
			{
				buttonAntView = GUI.Button(new Rect(buttonAntViewPosX, buttonAntViewPosY, styleButtonView_width, styleButtonView_height), buttonAntViewText, styleButtonView);
			}
			if (buttonAntView)
			{
				buttonClicked = true;
				showAntView();
			}
			if (posView)
			{
				buttonPosView = GUI.Button(new Rect(buttonPosViewPosX, buttonPosViewPosY, styleButtonView_width, styleButtonView_height), buttonPosViewText, styleButtonViewOn);
			}
			else
			{
				buttonPosView = GUI.Button(new Rect(buttonPosViewPosX, buttonPosViewPosY, styleButtonView_width, styleButtonView_height), buttonPosViewText, styleButtonView);
			}
			if (buttonPosView)
			{
				buttonClicked = true;
				showPosView();
			}
			if (latView)
			{
				buttonLatView = GUI.Button(new Rect(buttonLatViewPosX, buttonLatViewPosY, styleButtonView_width, styleButtonView_height), buttonLatViewText, styleButtonViewOn);
			}
			else
			{
				buttonLatView = GUI.Button(new Rect(buttonLatViewPosX, buttonLatViewPosY, styleButtonView_width, styleButtonView_height), buttonLatViewText, styleButtonView);
			}
			if (buttonLatView)
			{
				buttonClicked = true;
				showLatView();
			}
			if (medView)
			{
				buttonMedView = GUI.Button(new Rect(buttonMedViewPosX, buttonMedViewPosY, styleButtonView_width, styleButtonView_height), buttonMedViewText, styleButtonViewOn);
			}
			else
			{
				buttonMedView = GUI.Button(new Rect(buttonMedViewPosX, buttonMedViewPosY, styleButtonView_width, styleButtonView_height), buttonMedViewText, styleButtonView);
			}
			if (buttonMedView)
			{
				buttonClicked = true;
				showMedView();
			}
			if (supView)
			{
				buttonSupView = GUI.Button(new Rect(buttonSupViewPosX, buttonSupViewPosY, styleButtonView_width, styleButtonView_height), buttonSupViewText, styleButtonViewOn);
			}
			else
			{
				buttonSupView = GUI.Button(new Rect(buttonSupViewPosX, buttonSupViewPosY, styleButtonView_width, styleButtonView_height), buttonSupViewText, styleButtonView);
			}
			if (buttonSupView)
			{
				buttonClicked = true;
				showSupView();
			}
			if (infView)
			{
				buttonInfView = GUI.Button(new Rect(buttonInfViewPosX, buttonInfViewPosY, styleButtonView_width, styleButtonView_height), buttonInfViewText, styleButtonViewOn);
			}
			else
			{
				buttonInfView = GUI.Button(new Rect(buttonInfViewPosX, buttonInfViewPosY, styleButtonView_width, styleButtonView_height), buttonInfViewText, styleButtonView);
			}
			if (buttonInfView)
			{
				buttonClicked = true;
				showInfView();
			}
			GUI.enabled = true;
			buttonFullVersion = GUI.Button(new Rect(buttonFullVersionPosX, buttonFullVersionPosY, styleButtonFullVersion_width, styleButtonFullVersion_height), string.Empty, styleButtonFullVersion);
			if (buttonFullVersion)
			{
				FullVersion();
				buttonClicked = true;
			}
			buttonOtherApps = GUI.Button(new Rect(buttonOtherAppsPosX, buttonOtherAppsPosY, styleButtonOtherApps_width, styleButtonOtherApps_height), string.Empty, styleButtonOtherApps);
			if (buttonOtherApps)
			{
				OtherApps();
				buttonClicked = true;
			}
			// The label shows the last pick. Models get light text with the name from the
			// database, pins get orange text with the pin name. The font restarts at 34% of label
			// height each pass and shrinks until the name plus margin fits.
			if (!noSelection)
			{
				if (tableName == "heartModels")
				{
					styleItemName.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
					styleItemName.fontSize = (int)(itemLabelHeight * 0.34f);
					while (itemLabelWidth < styleItemName.CalcSize(new GUIContent(heartModelName)).x + styleItemNameMargin)
					{
						styleItemName.fontSize--;
					}
					GUI.Box(new Rect(itemLabelPosX, itemLabelPosY, itemLabelWidth, itemLabelHeight), heartModelName, styleItemName);
				}
				else if (tableName == "heartModel_pins")
				{
					styleItemName.normal.textColor = new Color(1f, 0.7f, 0f);
					styleItemName.fontSize = (int)(itemLabelHeight * 0.34f);
					while (itemLabelWidth < styleItemName.CalcSize(new GUIContent(pinName)).x + styleItemNameMargin)
					{
						styleItemName.fontSize--;
					}
					GUI.Box(new Rect(itemLabelPosX, itemLabelPosY, itemLabelWidth, itemLabelHeight), pinName, styleItemName);
				}
			}
		}
		// The home screen draws over whatever was drawn above, with Start, Info and Help. Info and
		// Help dim the screen and open a GUILayout area, so their contents and Close button use
		// coordinates relative to the box.
		if (showHome)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bgBoxHome, ScaleMode.ScaleAndCrop, true);
			buttonStartText = new GUIContent("START");
			buttonStart = GUI.Button(new Rect(buttonStartPosX, buttonStartPosY, styleButtonStart_width, styleButtonStart_height), string.Empty, styleButtonStart);
			if (buttonStart)
			{
				StartApp();
				buttonClicked = true;
			}
			buttonInfo = GUI.Button(new Rect(buttonInfoPosX, buttonInfoPosY, styleButtonInfo_width, styleButtonInfo_height), buttonInfoText, styleButtonInfo);
			if (buttonInfo)
			{
				Info();
				buttonClicked = true;
			}
			buttonHelp = GUI.Button(new Rect(buttonHelpPosX, buttonHelpPosY, styleButtonHelp_width, styleButtonHelp_height), buttonHelpText, styleButtonHelp);
			if (buttonHelp)
			{
				Help();
				buttonClicked = true;
			}
			if (showInfo)
			{
				GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), bgBoxDarkenScreen, styleBoxDarkenScreen);
				GUILayout.BeginArea(new Rect((float)Screen.width / 2f - styleBoxInfo_width / 2f, (float)Screen.height / 2f - styleBoxInfo_height / 2f, styleBoxInfo_width, styleBoxInfo_height), bgBoxInfo, styleBoxInfo);
				GUI.Box(new Rect(0f, 0f, styleBoxInfoTitle_width, styleBoxInfoTitle_height), boxInfoTitleText, styleBoxInfoTitle);
				GUI.Box(new Rect(0f, styleBoxInfoTitle_height, styleBoxInfoContent_width, styleBoxInfoContent_height), boxInfoContentText, styleBoxInfoContent);
				// Close is inset 2% of uiScaleDimension from the box's bottom-right corner.
				buttonInfoClose = GUI.Button(new Rect(styleBoxInfo_width - styleButtonClose_width - uiScaleDimension * 0.02f, styleBoxInfo_height - styleButtonClose_height - uiScaleDimension * 0.02f, styleButtonClose_width, styleButtonClose_height), buttonCloseText, styleButtonClose);
				if (buttonInfoClose)
				{
					CloseInfo();
					buttonClicked = true;
				}
				GUILayout.EndArea();
			}
			if (showHelp)
			{
				GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), bgBoxDarkenScreen, styleBoxDarkenScreen);
				GUILayout.BeginArea(new Rect((float)Screen.width / 2f - styleBoxHelp_width / 2f, (float)Screen.height / 2f - styleBoxHelp_height / 2f, styleBoxHelp_width, styleBoxHelp_height), bgBoxHelp, styleBoxHelp);
				GUI.Box(new Rect(0f, 0f, styleBoxHelpTitle_width, styleBoxHelpTitle_height), boxHelpTitleText, styleBoxHelpTitle);
				GUI.Box(new Rect(0f, styleBoxHelpTitle_height, styleBoxHelpContent_width, styleBoxHelpContent_height), boxHelpContentText, styleBoxHelpContent);
				buttonHelpClose = GUI.Button(new Rect(styleBoxHelp_width - styleButtonClose_width - uiScaleDimension * 0.02f, styleBoxHelp_height - styleButtonClose_height - uiScaleDimension * 0.02f, styleButtonClose_width, styleButtonClose_height), buttonCloseText, styleButtonClose);
				if (buttonHelpClose)
				{
					CloseHelp();
					buttonClicked = true;
				}
				GUILayout.EndArea();
			}
		}
		// The full-version banner is centred over the dimmed screen, with its Close button
		// right-aligned just below it.
		if (showBannerFullVersion)
		{
			GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), bgBoxDarkenScreen, styleBoxDarkenScreen);
			buttonBannerFullVersion = GUI.Button(new Rect((float)Screen.width / 2f - styleButtonBannerFullVersion_width / 2f, (float)Screen.height / 2f - styleButtonBannerFullVersion_height / 2f, styleButtonBannerFullVersion_width, styleButtonBannerFullVersion_height), string.Empty, styleButtonBannerFullVersion);
			if (buttonBannerFullVersion)
			{
				BannerFullVersion();
				buttonClicked = true;
			}
			buttonBannerFullVersionClose = GUI.Button(new Rect((float)Screen.width / 2f + styleButtonBannerFullVersion_width / 2f - styleButtonClose_width, (float)Screen.height / 2f + styleButtonBannerFullVersion_height / 2f + uiScaleDimension * 0.02f, styleButtonClose_width, styleButtonClose_height), buttonCloseText, styleButtonClose);
			if (buttonBannerFullVersionClose)
			{
				CloseBannerFullVersion();
				buttonClicked = true;
			}
		}
		// Everything after this point belongs to the other-apps overlay, which is drawn last and
		// so sits on top of everything else.
		if (!showBannerOtherApps)
		{
			return;
		}
		GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), bgBoxDarkenScreen2, styleBoxDarkenScreen2);
		buttonBannerOtherAppsClose = GUI.Button(new Rect((float)Screen.width - styleButtonClose_width - buttonsHeight / 5f, buttonsHeight / 5f, styleButtonClose_width, styleButtonClose_height), buttonCloseText, styleButtonClose);
		if (buttonBannerOtherAppsClose)
		{
			CloseBannerOtherApps();
			buttonClicked = true;
		}
		GUI.Box(new Rect(styleBannerOtherAppsTitlePosX, styleBannerOtherAppsTitlePosY, styleBannerOtherAppsTitle_width, styleBannerOtherAppsTitle_height), styleBannerOtherAppsTitleText, styleBannerOtherAppsTitle);
		buttonBannerOtherApps1 = GUI.Button(new Rect(buttonBannerOtherAppsPosX1, buttonBannerOtherAppsPosY1, styleButtonBannerOtherApps_width, styleButtonBannerOtherApps_height), buttonBannerOtherAppsText1, styleButtonBannerOtherApps1);
		// Each row chooses a store id for the running platform. On any other platform appId keeps
		// its previous value and BannerOtherApps opens nothing.
		if (buttonBannerOtherApps1)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				appId = "YOUR_IOS_APP_ID_SKELETAL";
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				appId = "SkeletalSystem";
			}
			else if (Application.platform == RuntimePlatform.OSXPlayer)
			{
				appId = "YOUR_MAC_APP_ID_SKELETAL";
			}
			BannerOtherApps(appId);
			buttonClicked = true;
		}
		buttonBannerOtherApps2 = GUI.Button(new Rect(buttonBannerOtherAppsPosX2, buttonBannerOtherAppsPosY2, styleButtonBannerOtherApps_width, styleButtonBannerOtherApps_height), buttonBannerOtherAppsText2, styleButtonBannerOtherApps2);
		if (buttonBannerOtherApps2)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				appId = "YOUR_IOS_APP_ID_SKELETAL_LITE";
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				appId = "SkeletalSystemPreview";
			}
			else if (Application.platform == RuntimePlatform.OSXPlayer)
			{
				appId = "YOUR_MAC_APP_ID_SKELETAL_LITE";
			}
			BannerOtherApps(appId);
			buttonClicked = true;
		}
		buttonBannerOtherApps3 = GUI.Button(new Rect(buttonBannerOtherAppsPosX3, buttonBannerOtherAppsPosY3, styleButtonBannerOtherApps_width, styleButtonBannerOtherApps_height), buttonBannerOtherAppsText3, styleButtonBannerOtherApps3);
		if (buttonBannerOtherApps3)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				appId = "YOUR_IOS_APP_ID_BRAIN";
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				appId = "Brain";
			}
			else if (Application.platform == RuntimePlatform.OSXPlayer)
			{
				appId = "YOUR_MAC_APP_ID_BRAIN";
			}
			BannerOtherApps(appId);
			buttonClicked = true;
		}
		buttonBannerOtherApps4 = GUI.Button(new Rect(buttonBannerOtherAppsPosX4, buttonBannerOtherAppsPosY4, styleButtonBannerOtherApps_width, styleButtonBannerOtherApps_height), buttonBannerOtherAppsText4, styleButtonBannerOtherApps4);
		if (!buttonBannerOtherApps4)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			appId = "YOUR_IOS_APP_ID_BRAIN_LITE";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			manufacturerModel = SystemInfo.deviceModel;
			manufacturer = manufacturerModel.Substring(0, 6);
			manufacturer = manufacturer.ToLower();
			appId = "BrainPreview";
		}
		else if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			appId = "YOUR_MAC_APP_ID_BRAIN_LITE";
		}
		BannerOtherApps(appId);
		buttonClicked = true;
	}

	public virtual void Update()
	{
		// Only one fade runs per frame. The input code below starts a fade by setting one flag and
		// clearing the other.
		if (startGuiFadeOut)
		{
			GuiFadeOut();
		}
		else if (startGuiFadeIn)
		{
			GuiFadeIn();
		}
		// When the desktop window enters full screen at a size other than the native one, the
		// native resolution is applied once. Leaving full screen re-arms the latch.
		if (!isTouchDevice)
		{
			if (Screen.fullScreen && !fullScreenMode && (dispalyResolution.width != Screen.width || dispalyResolution.height != Screen.height))
			{
				fullScreenMode = true;
				Screen.SetResolution(dispalyResolution.width, dispalyResolution.height, true);
			}
			if (!Screen.fullScreen)
			{
				fullScreenMode = false;
			}
			// On a window resize, the UI scale, button height and positions are recomputed. Style
			// widths and font sizes set in Start keep their values.
			if (Screen.width != lastScreenWidth || Screen.height != lastScreenHeight)
			{
				CalculateUiScale();
				CalculateButtonsSize();
				CalculateButtonsPos();
				lastScreenWidth = Screen.width;
				lastScreenHeight = Screen.height;
			}
		}
		// Scene input is ignored in the frame after a GUI press (buttonClicked), on the home
		// screen, and while either banner is open.
		if (!buttonClicked && !showHome && !showBannerFullVersion && !showBannerOtherApps)
		{
			if (isTouchDevice)
			{
				// The interface fades out when a second finger lands and fades back in when both
				// lift.
				if (Input.touchCount == 2)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
					{
						startGuiFadeOut = true;
						startGuiFadeIn = false;
					}
					if (Input.GetTouch(0).phase == TouchPhase.Ended && Input.GetTouch(1).phase == TouchPhase.Ended)
					{
						startGuiFadeIn = true;
						startGuiFadeOut = false;
					}
				}
				// Two fingers pan and pinch. Afterwards panCameraTouch stays true while one finger
				// remains, so that finger neither picks nor taps until touchCount returns to 0.
				if (Input.touchCount == 2 || (Input.touchCount == 1 && panCameraTouch && !framingItem))
				{
					tapsCount = 0f;
					panCameraTouch = true;
					if (Input.touchCount == 2)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
						{
							// Drag speed is recomputed each time a new two-finger gesture begins.
							DragSpeedTouch();
						}
						if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
						{
							cameraPosZ = Camera.main.transform.position.z;
							if (Application.platform == RuntimePlatform.IPhonePlayer)
							{
								// The pan is the average movement of both fingers, scaled by the
								// camera's distance (-cameraPosZ) and dragSpeedTouch.
								touchDeltaPosition = (Input.GetTouch(0).deltaPosition + Input.GetTouch(1).deltaPosition) / 2f * -cameraPosZ * dragSpeedTouch;
							}
							else if (Application.platform == RuntimePlatform.Android)
							{
								touchDeltaPosition = (Input.GetTouch(0).deltaPosition + Input.GetTouch(1).deltaPosition) / 2f * -cameraPosZ * dragSpeedTouch;
							}
							// Example: fingers 300 px apart last frame and 200 px now give
							// deltaPinch 100 and a positive zoomDelta. Translate then moves the
							// camera by -zoomDelta along its own z, away from the model. Spreading
							// the fingers moves it closer.
							curTouchesDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
							prevTouchesDist = Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
							deltaPinch = prevTouchesDist.magnitude - curTouchesDist.magnitude;
							float zoomDelta = deltaPinch * (-cameraPosZ * dragSpeedTouch * zoomSpeedTouch);
							Camera.main.transform.Translate(-touchDeltaPosition.x, -touchDeltaPosition.y, -zoomDelta);
							allFramed = false;
						}
						// DummyCenterObj follows the camera's x and y with its local z zeroed,
						// marking the point straight ahead of the screen centre.
						Vector3 position = GameObject.Find("DummyCenterObj").transform.position;
						position.x = Camera.main.transform.position.x;
						GameObject.Find("DummyCenterObj").transform.position = position;
						Vector3 position2 = GameObject.Find("DummyCenterObj").transform.position;
						position2.y = Camera.main.transform.position.y;
						GameObject.Find("DummyCenterObj").transform.position = position2;
						Vector3 localPosition = GameObject.Find("DummyCenterObj").transform.localPosition;
						localPosition.z = 0f;
						GameObject.Find("DummyCenterObj").transform.localPosition = localPosition;
						// When both fingers lift, the pivot moves to that marked point, so
						// CenterObj, which the view presets rotate, now turns around what the user
						// panned to. This is skipped after a single-item framing.
						if (Input.GetTouch(0).phase == TouchPhase.Ended && Input.GetTouch(1).phase == TouchPhase.Ended && !selectedWithDoubleClick)
						{
							GameObject.Find("RelativeCenterObj").transform.position = GameObject.Find("DummyCenterObj").transform.position;
							centerToRelativeCenterObj();
							cameraPosZ = Camera.main.transform.position.z;
						}
					}
					else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && !selectedWithDoubleClick)
					{
						GameObject.Find("RelativeCenterObj").transform.position = GameObject.Find("DummyCenterObj").transform.position;
						centerToRelativeCenterObj();
						cameraPosZ = Camera.main.transform.position.z;
					}
				}
				else if (Input.touchCount == 0)
				{
					panCameraTouch = false;
				}
				// A lone finger fades the interface out on touch-down and back in on release.
				if (Input.touchCount == 1)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						startGuiFadeOut = true;
						startGuiFadeIn = false;
					}
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						startGuiFadeIn = true;
						startGuiFadeOut = false;
					}
				}
				// A pick happens when a lone finger is released or cancelled, unless
				// ObjRotHeartPrev.isRotating is set or a framing move is running. A hit recolors
				// the object and loads its name by tag; a miss clears the whole selection.
				if (Input.touchCount == 1 && !panCameraTouch)
				{
					touch = Input.GetTouch(0);
					if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && !ObjRotHeartPrev.isRotating && !framingItem)
					{
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						if (Physics.Raycast(ray, out hit))
						{
							Debug.Log(hit.collider.gameObject.name);
							deselectAll();
							tableName = hit.collider.tag;
							if (tableName == "heartModels")
							{
								selectHeartModel();
							}
							else if (tableName == "heartModel_pins")
							{
								selectHeartModelPin();
							}
						}
						else
						{
							deselectAll();
							itemSelected = false;
							pinSelected = false;
							selectedWithDoubleClick = false;
						}
					}
				}
				// Each lone-finger release adds one to the count; the first release stamps
				// firstTapTime.
				if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && !ObjRotHeartPrev.isRotating)
				{
					tapsCount += 1f;
					if (tapsCount == 1f)
					{
						firstTapTime = Time.time;
					}
				}
				// Worked timing with tapDelay 0.4: releases at t=1.00 and t=1.25 give tapsCount 2
				// after 0.25 s, so the selection is framed, or everything if nothing is selected.
				// A release at t=1.50 instead would come after the timeout reset at t>1.40 and
				// start a fresh count. The pick above runs first, so hit is the second tap's
				// object.
				if (tapsCount > 1f && Time.time - firstTapTime < tapDelay)
				{
					tapsCount = 0f;
					firstTapTime = 0f;
					if (itemSelected || pinSelected)
					{
						centerSelectedObj();
						FrameItem();
					}
					else
					{
						frameAll();
					}
				}
				else if (tapsCount == 1f && Time.time - firstTapTime > tapDelay)
				{
					tapsCount = 0f;
				}
				else if (tapsCount > 2f || Time.time - firstTapTime > tapDelay)
				{
					tapsCount = 0f;
				}
				// Touch devices stop here, and the mouse handling below runs only on desktop.
				return;
			}
			// A pan starts on right-button down or Ctrl plus left-button down. The position is
			// remembered so each frame applies only the new movement.
			if (Input.GetMouseButtonDown(1) || (((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && Input.GetMouseButtonDown(0))))
			{
				lastMousePosition = Input.mousePosition;
				startGuiFadeOut = true;
				startGuiFadeIn = false;
			}
			if (Input.GetMouseButton(1) || (((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && Input.GetMouseButton(0))))
			{
				// Example: a 100 px drag at cameraPosZ -20 on a 1080 px tall screen moves the
				// camera 100 * 20 * 0.34 / 1080, about 0.63 units, against the drag so the model
				// follows the cursor.
				deltaMousePosition = (Input.mousePosition - lastMousePosition) * -cameraPosZ * panSpeedMouse;
				lastMousePosition = Input.mousePosition;
				mousePosX = deltaMousePosition.x / Screen.height;
				mousePosY = deltaMousePosition.y / Screen.height;
				Camera.main.transform.Translate(-mousePosX, -mousePosY, 0f);
				if (mousePosX != 0f || mousePosY != 0f)
				{
					allFramed = false;
				}
				// Same pivot marker tracking as in the two-finger pan above.
				Vector3 position3 = GameObject.Find("DummyCenterObj").transform.position;
				position3.x = Camera.main.transform.position.x;
				GameObject.Find("DummyCenterObj").transform.position = position3;
				Vector3 position4 = GameObject.Find("DummyCenterObj").transform.position;
				position4.y = Camera.main.transform.position.y;
				GameObject.Find("DummyCenterObj").transform.position = position4;
				Vector3 localPosition2 = GameObject.Find("DummyCenterObj").transform.localPosition;
				localPosition2.z = 0f;
				GameObject.Find("DummyCenterObj").transform.localPosition = localPosition2;
			}
			// On release the pivot moves to the panned point, unless a single item was framed by
			// double click, and the interface fades back in.
			if (Input.GetMouseButtonUp(1) || (((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && Input.GetMouseButtonUp(0))))
			{
				if (!selectedWithDoubleClick)
				{
					GameObject.Find("RelativeCenterObj").transform.position = GameObject.Find("DummyCenterObj").transform.position;
					centerToRelativeCenterObj();
					cameraPosZ = Camera.main.transform.position.z;
				}
				startGuiFadeIn = true;
				startGuiFadeOut = false;
			}
			// Wheel zoom is proportional: z becomes z * (1 - 0.15 * wheel). For example, -20 with
			// a wheel value of 0.1 gives -19.7. It is ignored during a framing move.
			if (Input.GetAxis("Mouse ScrollWheel") != 0f && !framingItem)
			{
				cameraPosZ += Input.GetAxis("Mouse ScrollWheel") * (-cameraPosZ * zoomSpeedMouse);
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, cameraPosZ);
				allFramed = false;
			}
			if (Input.GetMouseButtonDown(0))
			{
				startGuiFadeOut = true;
				startGuiFadeIn = false;
			}
			if (Input.GetMouseButtonUp(0))
			{
				startGuiFadeIn = true;
				startGuiFadeOut = false;
			}
			// A left click picks only without Ctrl held, so a Ctrl-drag pan never selects
			// anything.
			if (Input.GetMouseButtonUp(0) && !ObjRotHeartPrev.isRotating && !framingItem && !Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit))
				{
					Debug.Log(hit.collider.gameObject.name);
					deselectAll();
					tableName = hit.collider.tag;
					if (tableName == "heartModels")
					{
						selectHeartModel();
					}
					else if (tableName == "heartModel_pins")
					{
						selectHeartModelPin();
					}
				}
				else
				{
					deselectAll();
					itemSelected = false;
					pinSelected = false;
					selectedWithDoubleClick = false;
				}
			}
			// Left releases count like taps. The pick above has already run for this click, so a
			// double click frames the object under the second click.
			if (Input.GetMouseButtonUp(0) && !ObjRotHeartPrev.isRotating)
			{
				tapsCount += 1f;
				if (tapsCount == 1f)
				{
					firstTapTime = Time.time;
				}
			}
			// Two clicks within 0.4 s frame the selection or the whole model. A third click or the
			// timeout resets the count.
			if (tapsCount > 1f && Time.time - firstTapTime < tapDelay)
			{
				tapsCount = 0f;
				firstTapTime = 0f;
				if (itemSelected || pinSelected)
				{
					centerSelectedObj();
					FrameItem();
				}
				else
				{
					frameAll();
				}
			}
			else if (tapsCount > 2f || Time.time - firstTapTime > tapDelay)
			{
				tapsCount = 0f;
			}
		}
	}

	public virtual void LateUpdate()
	{
		// For the preset view animation, the target rotation for CenterObj comes from whichever
		// view flag is set. ObjRotHeartPrev.xRotation and yRotation are written with the matching
		// angles.
		if (orthoViewAni)
		{
			Quaternion to = default(Quaternion);
			if (antView)
			{
				to = Quaternion.Euler(0f, 0f, 0f);
				ObjRotHeartPrev.xRotation = 0f;
				ObjRotHeartPrev.yRotation = 0f;
			}
			if (posView)
			{
				to = Quaternion.Euler(0f, 180f, 0f);
				ObjRotHeartPrev.xRotation = 180f;
				ObjRotHeartPrev.yRotation = 0f;
			}
			if (latView)
			{
				to = Quaternion.Euler(0f, 90f, 0f);
				ObjRotHeartPrev.xRotation = 90f;
				ObjRotHeartPrev.yRotation = 0f;
			}
			if (medView)
			{
				to = Quaternion.Euler(0f, -90f, 0f);
				ObjRotHeartPrev.xRotation = -90f;
				ObjRotHeartPrev.yRotation = 0f;
			}
			if (supView)
			{
				to = Quaternion.Euler(-90f, 0f, 0f);
				ObjRotHeartPrev.xRotation = 0f;
				ObjRotHeartPrev.yRotation = -90f;
			}
			if (infView)
			{
				to = Quaternion.Euler(90f, 0f, 0f);
				ObjRotHeartPrev.xRotation = 0f;
				ObjRotHeartPrev.yRotation = 90f;
			}
			// Progress grows 0.8 per second and SmoothStep eases it. Each frame slerps from the
			// current rotation, so the motion speeds up toward the end. Once progress reaches 1
			// after 1.25 s the rotation equals the target exactly, which ends the animation.
			orthoViewTime += Time.deltaTime * 0.8f;
			GameObject.Find("CenterObj").transform.rotation = Quaternion.Slerp(GameObject.Find("CenterObj").transform.rotation, to, Mathf.SmoothStep(0f, 1f, orthoViewTime));
			if (GameObject.Find("CenterObj").transform.rotation == to)
			{
				orthoViewAni = false;
				orthoViewTime = 0f;
			}
		}
		// Clears the GUI click flag after this frame's Update has used it. OnGUI runs after
		// LateUpdate, so a press registered there is seen by the next frame's Update.
		buttonClicked = false;
		if (!framingItem)
		{
			return;
		}
		// The first framing, started from Start, jumps straight to the target, selects the
		// anterior view and clears start. Later framings interpolate from cameraStartPos over
		// about a third of a second, since cameraMovTime grows 3 per second.
		if (start)
		{
			Camera.main.transform.position = new Vector3(cameraFrameItemX, cameraFrameItemY, cameraPosZ);
			showAntView();
			start = false;
		}
		else
		{
			cameraMovTime += Time.deltaTime * 3f;
			Camera.main.transform.position = Vector3.Lerp(cameraStartPos, new Vector3(cameraFrameItemX, cameraFrameItemY, cameraPosZ), Mathf.SmoothStep(0f, 1f, cameraMovTime));
		}
		// Framing ends when progress reaches 1, or, for the snapped first framing, when the camera
		// already sits exactly on the target.
		if (cameraMovTime >= 1f || (Camera.main.transform.position.x == cameraFrameItemX && Camera.main.transform.position.y == cameraFrameItemY && Camera.main.transform.position.z == cameraPosZ))
		{
			framingItem = false;
			cameraMovTime = 0f;
		}
	}

	public virtual void FullVersion()
	{
		// Opens the full-version banner only if neither banner is already up.
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			showBannerFullVersion = true;
		}
	}

	public virtual void BannerFullVersion()
	{
		// Opens the store page for the running platform. On Android, the first six characters of
		// the device model, lower-cased, choose between two store links. Other platforms open
		// nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("http://itunes.apple.com/app/idYOUR_IOS_APP_ID_HEART");
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			manufacturerModel = SystemInfo.deviceModel;
			manufacturer = manufacturerModel.Substring(0, 6);
			manufacturer = manufacturer.ToLower();
			if (manufacturer == "amazon")
			{
				Application.OpenURL("amzn://apps/android?asin=YOUR_AMAZON_ASIN_HEART");
			}
			else
			{
				Application.OpenURL("market://details?id=com.norlarel.Heart");
			}
		}
		else if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			Application.OpenURL("macappstore://itunes.apple.com/app/idYOUR_MAC_APP_ID_HEART");
		}
	}

	public virtual void CloseBannerFullVersion()
	{
		// Closing this banner also clears the selection highlight and label.
		deselectAll();
		showBannerFullVersion = false;
	}

	public virtual void OtherApps()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			showBannerOtherApps = true;
		}
	}

	public virtual void BannerOtherApps(string appId)
	{
		// Appends appId to the running platform's store link prefix. Platforms other than iOS,
		// Android and macOS open nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("http://itunes.apple.com/app/id" + appId);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id=com.norlarel." + appId);
		}
		else if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			Application.OpenURL("macappstore://itunes.apple.com/app/id" + appId);
		}
	}

	public virtual void CloseBannerOtherApps()
	{
		showBannerOtherApps = false;
	}

	public virtual void StartApp()
	{
		// Leaving the home screen is refused while Info or Help is open. Clearing interfaceHidden
		// lets the scene controls draw again.
		if (!showInfo && !showHelp)
		{
			showHome = false;
			interfaceHidden = false;
		}
	}

	public virtual void Home()
	{
		// The home screen cannot be raised while a banner is open.
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			showHome = true;
			interfaceHidden = true;
		}
	}

	public virtual void Info()
	{
		// Info and Help exclude each other: each opens only while the other is closed.
		if (!showHelp)
		{
			showInfo = true;
		}
	}

	public virtual void CloseInfo()
	{
		showInfo = false;
	}

	public virtual void Help()
	{
		if (!showInfo)
		{
			showHelp = true;
		}
	}

	public virtual void CloseHelp()
	{
		showHelp = false;
	}

	public virtual void DragSpeedTouch()
	{
		float speed = 0f;
		float dpi = Screen.dpi;
		float width = Screen.width;
		float height = Screen.height;
		// Speed grows with the square root of dpi and shrinks with the square root of the shorter
		// side, with a larger divisor on iOS. Example: Android at 400 dpi and 1080x1920 gives 20 /
		// 32.9 / 800, about 0.00076.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (width < height)
			{
				speed = Mathf.Sqrt(dpi) / Mathf.Sqrt(width) / 2500f;
			}
			else if (width > height)
			{
				speed = Mathf.Sqrt(dpi) / Mathf.Sqrt(height) / 2500f;
			}
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			if (width < height)
			{
				speed = Mathf.Sqrt(dpi) / Mathf.Sqrt(width) / 800f;
			}
			else if (width > height)
			{
				speed = Mathf.Sqrt(dpi) / Mathf.Sqrt(height) / 800f;
			}
		}
		Debug.Log("Screen.width: " + Screen.width);
		// In landscape the speed is multiplied by width/height, for example 1.78 at 1920x1080. A
		// square screen leaves dragSpeedTouch unchanged, and other platforms give 0.
		if (Screen.width < Screen.height)
		{
			dragSpeedTouch = speed;
		}
		else if (Screen.width > Screen.height)
		{
			dragSpeedTouch = (float)Screen.width / Screen.height * speed;
		}
	}

	public virtual void FrameItem()
	{
		// Chooses a box to frame. frameItemCamera then computes the target, and LateUpdate moves
		// the camera there from this saved position.
		cameraStartPos = Camera.main.transform.position;
		if (!pinSelected)
		{
			// A selected model frames its own renderer bounds from the last hit.
			// selectedWithDoubleClick is set so releasing a later pan does not move the pivot.
			if (itemSelected)
			{
				maxBoundingBoxX = hit.collider.renderer.bounds.max.x;
				minBoundingBoxX = hit.collider.renderer.bounds.min.x;
				maxBoundingBoxY = hit.collider.renderer.bounds.max.y;
				minBoundingBoxY = hit.collider.renderer.bounds.min.y;
				maxBoundingBoxZ = hit.collider.renderer.bounds.max.z;
				minBoundingBoxZ = hit.collider.renderer.bounds.min.z;
				frameItemCamera();
				allFramed = false;
				itemSoloSelectedPos = hit.collider.transform.position;
				selectedWithDoubleClick = true;
			}
			else if (itemSolo)
			{
				// With itemSolo set, this branch only re-enables every model and clears the flag;
				// no camera move starts.
				for (int i = 0; i < heartModelsArray.Length; i++)
				{
					heartModelsArray[i].SetActive(true);
				}
				itemSolo = false;
			}
			else if (!itemSolo)
			{
				// With nothing selected, frames the union of all model bounds the same way
				// frameAll does, but without re-pivoting first.
				allFramed = true;
				maxBoundingBoxX = heartModelsArray[0].renderer.bounds.max.x;
				for (int i = 1; i < heartModelsArray.Length; i++)
				{
					if (heartModelsArray[i].renderer.bounds.max.x > maxBoundingBoxX)
					{
						maxBoundingBoxX = heartModelsArray[i].renderer.bounds.max.x;
					}
				}
				minBoundingBoxX = heartModelsArray[0].renderer.bounds.min.x;
				for (int i = 1; i < heartModelsArray.Length; i++)
				{
					if (heartModelsArray[i].renderer.bounds.min.x < minBoundingBoxX)
					{
						minBoundingBoxX = heartModelsArray[i].renderer.bounds.min.x;
					}
				}
				maxBoundingBoxY = heartModelsArray[0].renderer.bounds.max.y;
				for (int i = 1; i < heartModelsArray.Length; i++)
				{
					if (heartModelsArray[i].renderer.bounds.max.y > maxBoundingBoxY)
					{
						maxBoundingBoxY = heartModelsArray[i].renderer.bounds.max.y;
					}
				}
				minBoundingBoxY = heartModelsArray[0].renderer.bounds.min.y;
				for (int i = 1; i < heartModelsArray.Length; i++)
				{
					if (heartModelsArray[i].renderer.bounds.min.y < minBoundingBoxY)
					{
						minBoundingBoxY = heartModelsArray[i].renderer.bounds.min.y;
					}
				}
				maxBoundingBoxZ = heartModelsArray[0].renderer.bounds.max.z;
				for (int i = 1; i < heartModelsArray.Length; i++)
				{
					if (heartModelsArray[i].renderer.bounds.max.z > maxBoundingBoxZ)
					{
						maxBoundingBoxZ = heartModelsArray[i].renderer.bounds.max.z;
					}
				}
				minBoundingBoxZ = heartModelsArray[0].renderer.bounds.min.z;
				for (int i = 1; i < heartModelsArray.Length; i++)
				{
					if (heartModelsArray[i].renderer.bounds.min.z < minBoundingBoxZ)
					{
						minBoundingBoxZ = heartModelsArray[i].renderer.bounds.min.z;
					}
				}
				frameItemCamera();
			}
		}
		else
		{
			// Pins are framed with a fixed 7-unit cube centred on the origin. The caller has just
			// re-pivoted so the picked pin sits at the origin.
			maxBoundingBoxX = 3.5f;
			minBoundingBoxX = -3.5f;
			maxBoundingBoxY = 3.5f;
			minBoundingBoxY = -3.5f;
			maxBoundingBoxZ = 3.5f;
			minBoundingBoxZ = -3.5f;
			frameItemCamera();
			allFramed = false;
			selectedWithDoubleClick = true;
		}
	}

	/// <summary>
	/// Derives horizontal FOV from vertical FOV and aspect as 2·atan(tan(vFOV/2)·aspect). For
	/// example, 60° at 16:9 gives about 91.5°.
	/// </summary>
	public virtual void calculateFOV()
	{
		vFOV = Camera.main.fieldOfView;
		vFOVInRads = vFOV * Mathf.Deg2Rad;
		hFOVInRads = 2f * Mathf.Atan(Mathf.Tan(vFOVInRads / 2f) * Camera.main.aspect);
		hFOV = hFOVInRads * Mathf.Rad2Deg;
	}

	public virtual void frameItemCamera()
	{
		// Targets the box centre in x and y. Both half-extents include boundingBoxMargin.
		cameraFrameItemX = (maxBoundingBoxX + minBoundingBoxX) / 2f;
		cameraFrameItemY = (maxBoundingBoxY + minBoundingBoxY) / 2f;
		itemHorizExtent = maxBoundingBoxX - cameraFrameItemX + boundingBoxMargin;
		itemVertExtent = maxBoundingBoxY - cameraFrameItemY + boundingBoxMargin;
		calculateFOV();
		float width = Screen.width;
		float height = Screen.height;
		// Whichever extent is tighter for the screen's shape decides the distance, halfExtent /
		// tan(halfFOV), plus |minZ| to reach the box's near face. Example: x -2..2, y -1..1, z
		// -1..1 at 60° and 1920x1080 gives extents 2.1 and 1.1. Their ratio 1.91 beats 1.78, so
		// the horizontal rule applies: 2.1 / tan(45.7°) is about 2.05, and adding 1 gives
		// cameraPosZ of about -3.05.
		if (itemHorizExtent / itemVertExtent > width / height)
		{
			cameraPosZ = -(itemHorizExtent * (1f / Mathf.Tan(hFOV / 2f * Mathf.Deg2Rad)) + Mathf.Abs(minBoundingBoxZ));
		}
		else
		{
			cameraPosZ = -(itemVertExtent * (1f / Mathf.Tan(vFOV / 2f * Mathf.Deg2Rad)) + Mathf.Abs(minBoundingBoxZ));
		}
		// Setting framingItem starts the camera move in LateUpdate.
		framingItem = true;
	}

	public virtual void showHidePins()
	{
		// Toggles every pin's active state together, and changes nothing while a banner is open.
		// Inactive pins take no raycast hits, so hidden pins cannot be picked.
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			if (!pinsVisible)
			{
				for (int i = 0; i < pinsArray.Length; i++)
				{
					pinsArray[i].SetActive(true);
				}
				pinsVisible = true;
			}
			else
			{
				for (int i = 0; i < pinsArray.Length; i++)
				{
					pinsArray[i].SetActive(false);
				}
				pinsVisible = false;
			}
		}
	}

	public virtual void frameAll()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			// Re-pivot sequence: detach ParentObj, move CenterObj onto it, reattach ParentObj
			// under CenterObj and the camera under ParentObj, then move CenterObj back to the
			// origin, dragging both along, and detach the camera. ParentObj ends at the origin,
			// the camera keeps the same view of it, and CenterObj stays its rotating parent.
			unparentAllFromCenterObj();
			GameObject.Find("CenterObj").transform.position = GameObject.Find("ParentObj").transform.position;
			parentAllToCenterObj();
			parentCameraToCenterObj();
			resetPosCenterObj();
			unparentCameraFromCenterObj();
			// Resets the pan marker so the next pan starts from the new origin.
			GameObject.Find("DummyCenterObj").transform.position = new Vector3(0f, 0f, 0f);
			cameraStartPos = Camera.main.transform.position;
			// Builds the union of all model renderer bounds axis by axis, starting from the first
			// model; pins are not included. frameItemCamera then sets the target and allFramed is
			// marked.
			maxBoundingBoxX = heartModelsArray[0].renderer.bounds.max.x;
			for (int i = 1; i < heartModelsArray.Length; i++)
			{
				if (heartModelsArray[i].renderer.bounds.max.x > maxBoundingBoxX)
				{
					maxBoundingBoxX = heartModelsArray[i].renderer.bounds.max.x;
				}
			}
			minBoundingBoxX = heartModelsArray[0].renderer.bounds.min.x;
			for (int i = 1; i < heartModelsArray.Length; i++)
			{
				if (heartModelsArray[i].renderer.bounds.min.x < minBoundingBoxX)
				{
					minBoundingBoxX = heartModelsArray[i].renderer.bounds.min.x;
				}
			}
			maxBoundingBoxY = heartModelsArray[0].renderer.bounds.max.y;
			for (int i = 1; i < heartModelsArray.Length; i++)
			{
				if (heartModelsArray[i].renderer.bounds.max.y > maxBoundingBoxY)
				{
					maxBoundingBoxY = heartModelsArray[i].renderer.bounds.max.y;
				}
			}
			minBoundingBoxY = heartModelsArray[0].renderer.bounds.min.y;
			for (int i = 1; i < heartModelsArray.Length; i++)
			{
				if (heartModelsArray[i].renderer.bounds.min.y < minBoundingBoxY)
				{
					minBoundingBoxY = heartModelsArray[i].renderer.bounds.min.y;
				}
			}
			maxBoundingBoxZ = heartModelsArray[0].renderer.bounds.max.z;
			for (int i = 1; i < heartModelsArray.Length; i++)
			{
				if (heartModelsArray[i].renderer.bounds.max.z > maxBoundingBoxZ)
				{
					maxBoundingBoxZ = heartModelsArray[i].renderer.bounds.max.z;
				}
			}
			minBoundingBoxZ = heartModelsArray[0].renderer.bounds.min.z;
			for (int i = 1; i < heartModelsArray.Length; i++)
			{
				if (heartModelsArray[i].renderer.bounds.min.z < minBoundingBoxZ)
				{
					minBoundingBoxZ = heartModelsArray[i].renderer.bounds.min.z;
				}
			}
			frameItemCamera();
			allFramed = true;
		}
	}

	public virtual void heartSection()
	{
		// Swaps which of the two heart models is active and clears highlight colors. Nothing
		// happens while a banner is open.
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			if (heartFullModel.activeSelf)
			{
				heartFullModel.SetActive(false);
				heartSectionModel.SetActive(true);
			}
			else
			{
				heartFullModel.SetActive(true);
				heartSectionModel.SetActive(false);
			}
			deselectAll();
		}
	}

	public virtual void resetOrthoViews()
	{
		// Clears all six view flags, restarts the animation clock and arms the LateUpdate
		// rotation. Each caller sets one flag right after, and that flag picks the target.
		orthoViewTime = 0f;
		antView = false;
		posView = false;
		latView = false;
		medView = false;
		supView = false;
		infView = false;
		orthoViewAni = true;
	}

	public virtual void showAntView()
	{
		// Blocked while a banner is open; otherwise this view becomes the only one set. The other
		// five show*View methods follow the same pattern.
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			resetOrthoViews();
			antView = true;
		}
	}

	public virtual void showPosView()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			resetOrthoViews();
			posView = true;
		}
	}

	public virtual void showLatView()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			resetOrthoViews();
			latView = true;
		}
	}

	public virtual void showMedView()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			resetOrthoViews();
			medView = true;
		}
	}

	public virtual void showSupView()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			resetOrthoViews();
			supView = true;
		}
	}

	public virtual void showInfView()
	{
		if (!showBannerFullVersion && !showBannerOtherApps)
		{
			resetOrthoViews();
			infView = true;
		}
	}

	public virtual ArrayList selectedHeartModelPinsReadDB()
	{
		// These wrappers pass the current ids to dbAccess. heartModelReadDB and
		// heartModelPinReadDB use tableName from the last pick, so they belong right after a pick
		// on the matching tag.
		return db.selectedHeartModelPinsReadDB("heartModel_pins", heartModelId);
	}

	public virtual string[] heartModelReadDB()
	{
		return db.heartModelReadDB(tableName, heartModelId);
	}

	public virtual string heartModelPinReadDB()
	{
		return db.heartModelPinReadDB(tableName, heartModelPinId);
	}

	public virtual void selectHeartModel()
	{
		// The object's name is its row id, and the first element of the row returned for it
		// becomes the label. deselectAll ran just before, so only this object is tinted dark grey.
		heartModelIdString = hit.collider.gameObject.name;
		heartModelId = int.Parse(heartModelIdString);
		heartModelName = heartModelReadDB()[0];
		itemSelected = true;
		pinSelected = false;
		hit.collider.renderer.material.color = new Color(0.4f, 0.4f, 0.4f, 1f);
		noSelection = false;
	}

	public virtual void selectHeartModelPin()
	{
		// Same as selectHeartModel for pins, with the pin name read as a single string.
		heartModelPinIdString = hit.collider.gameObject.name;
		heartModelPinId = int.Parse(heartModelPinIdString);
		pinName = heartModelPinReadDB();
		pinSelected = true;
		itemSelected = false;
		hit.collider.renderer.material.color = new Color(0.4f, 0.4f, 0.4f, 1f);
		noSelection = false;
	}

	public virtual void deselectAll()
	{
		// Restores the start colors on every model and pin and hides the label. itemSelected and
		// pinSelected are left as they are.
		for (int i = 0; i < heartModelsArray.Length; i++)
		{
			heartModelsArray[i].renderer.material.color = new Color(1f, 1f, 1f);
		}
		for (int j = 0; j < pinsArray.Length; j++)
		{
			pinsArray[j].renderer.material.color = new Color(1f, 0.7f, 0f);
		}
		noSelection = true;
	}

	public virtual void parentAllToCenterObj()
	{
		// Assigning Transform.parent keeps the world position, which the re-pivot sequences rely
		// on so nothing visibly jumps when parents change.
		GameObject.Find("ParentObj").transform.parent = GameObject.Find("CenterObj").transform;
	}

	public virtual void unparentAllFromCenterObj()
	{
		GameObject.Find("ParentObj").transform.parent = null;
	}

	public virtual void parentCameraToCenterObj()
	{
		// Attaches the camera to ParentObj, not CenterObj. Because ParentObj sits under CenterObj
		// in the re-pivot sequences, moving CenterObj carries the camera too.
		Camera.main.transform.parent = GameObject.Find("ParentObj").transform;
	}

	public virtual void unparentCameraFromCenterObj()
	{
		Camera.main.transform.parent = null;
	}

	public virtual void moveCenterObjToParentObj()
	{
		GameObject.Find("CenterObj").transform.position = GameObject.Find("ParentObj").transform.position;
	}

	public virtual void resetPosCenterObj()
	{
		GameObject.Find("CenterObj").transform.position = new Vector3(0f, 0f, 0f);
	}

	public virtual void centerSelectedObj()
	{
		// Same re-pivot as frameAll, but around the last hit object. That object ends at the
		// origin, with the camera shifted by the same amount so the view does not jump.
		unparentAllFromCenterObj();
		GameObject.Find("CenterObj").transform.position = hit.collider.transform.position;
		parentAllToCenterObj();
		parentCameraToCenterObj();
		resetPosCenterObj();
		unparentCameraFromCenterObj();
	}

	public virtual void centerParentObj()
	{
		// Same re-pivot as frameAll, around ParentObj's current position.
		unparentAllFromCenterObj();
		moveCenterObjToParentObj();
		parentAllToCenterObj();
		parentCameraToCenterObj();
		resetPosCenterObj();
		unparentCameraFromCenterObj();
	}

	public virtual void centerToRelativeCenterObj()
	{
		// RelativeCenterObj rides along under CenterObj during the move, so it also ends at the
		// origin before being detached. The next pan then starts from a matching marker.
		unparentAllFromCenterObj();
		GameObject.Find("CenterObj").transform.position = GameObject.Find("RelativeCenterObj").transform.position;
		parentAllToCenterObj();
		parentCameraToCenterObj();
		GameObject.Find("RelativeCenterObj").transform.parent = GameObject.Find("CenterObj").transform;
		resetPosCenterObj();
		GameObject.Find("RelativeCenterObj").transform.parent = null;
		unparentCameraFromCenterObj();
	}

	public virtual void centerLastSoloSelectedObj()
	{
		// Re-pivots around the position saved when FrameItem last framed a single model.
		unparentAllFromCenterObj();
		GameObject.Find("CenterObj").transform.position = itemSoloSelectedPos;
		parentAllToCenterObj();
		parentCameraToCenterObj();
		resetPosCenterObj();
		unparentCameraFromCenterObj();
	}
}
