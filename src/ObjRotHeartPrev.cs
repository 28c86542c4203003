/*
 * Rotates this object by dragging, with the mouse on desktop and with one finger on Android and
 * iPhone, and does nothing while CameraMovHeartPrev shows its home screen or a banner. Horizontal
 * and vertical drag add to the static xRotation and yRotation angles, which other code can read.
 * The angles held at the start of each press act as a dead zone: once the angles move past it, the
 * object's rotation is rebuilt from both angles. Real movement then sets isRotating and clears
 * CameraMovHeartPrev's framing and view flags.
 */
using UnityEngine;

[System.Serializable]
public class ObjRotHeartPrev : MonoBehaviour
{
		//bool
		private bool isTouchDevice;
		
		//floats
		private float rotSpeedMouse = 1.5f;
		/// <summary>
		/// Scales drag measured as a fraction of the screen, so a swipe across half the width in
		/// one frame adds 0.5 * 250 = 125 degrees.
		/// </summary>
		private float rotSpeedTouch = 250.0f;

		/// <summary>
		/// Accumulated angle in degrees around the up axis. It is never wrapped, so it can grow
		/// past 360.
		/// </summary>
		[System.NonSerialized]
		public static float xRotation;

		[System.NonSerialized]
		public static float yRotation;

		/// <summary>
		/// Angles captured when a press or touch begins. The dead-zone checks measure the distance
		/// from these values.
		/// </summary>
		private float xRotationOld;
		private float yRotationOld;
		
		//variables
		private Vector2 touchPos   = Vector2.zero;
		private Vector2 touchLastPos = Vector2.zero;
		private Vector2 touchOldPos    = Vector2.zero;
		private Vector2 touchDeltaPosition   = Vector2.zero;
		
		/// <summary>
		/// Finger movement in the last frame as a fraction of screen width. It is zeroed when the
		/// finger is stationary, lifts or is cancelled.
		/// </summary>
		[System.NonSerialized]
		public static float dragMagnitudeX;

		[System.NonSerialized]
		public static float dragMagnitudeY;
		
		/// <summary>
		/// Set while a multi-finger touch is in progress. It stays set until every finger lifts, so
		/// lifting one finger of a pinch cannot start a rotation.
		/// </summary>
		private bool drag;
		private Touch touch; 

	[System.NonSerialized]
	public static bool isRotating;
		
		/// <summary>
		/// Only Android and iPhone players count as touch devices. Every other platform, the editor
		/// included, uses the mouse path.
		/// </summary>
		public virtual void Awake ()
		{
				//check for touch device
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
				{
						isTouchDevice = true;
				}
				else
				{
						isTouchDevice = false;
				}
		}
		
		public virtual void Update ()
		{
				//non touch device control: mouse
				
				if (!CameraMovHeartPrev.showHome && !CameraMovHeartPrev.showBannerFullVersion&& !CameraMovHeartPrev.showBannerOtherApps){
				
						if (!isTouchDevice) 
						{
								// Snapshotting the angles on press makes the dead zone count from
								// this press, not from a previous drag.
								if (Input.GetMouseButtonDown (0)) 
								{
										xRotationOld = xRotation;
										yRotationOld = yRotation;
										
												isRotating = false;
								}



								//rotation
								if (Input.GetMouseButton (0) && !Input.GetKey (KeyCode.RightControl) && !Input.GetKey (KeyCode.LeftControl)) 
								{
										//do not use the ortographic ani while user wants to rotate manually
										CameraMovHeartPrev.orthoViewAni = false;
										
										// The horizontal axis is negated before scaling. For
										// example, a Mouse X reading of 2 subtracts 3 degrees from
										// xRotation.
										xRotation += -Input.GetAxis ("Mouse X") * rotSpeedMouse;
										yRotation += Input.GetAxis ("Mouse Y") * rotSpeedMouse;
										
									// Rotation is applied only after the angles have moved more
									// than 1 degree on either axis since the press. A plain click
									// therefore neither rotates the object nor clears the view
									// flags.
									if (Mathf.Abs(xRotation - xRotationOld) > 1 || Mathf.Abs(yRotation - yRotationOld) > 1) 
									{
											// The rotation is rebuilt from the absolute angles
											// each frame, not added to: pitch around world right,
											// composed with yaw around world up.
											transform.rotation = Quaternion.AngleAxis (yRotation, Vector3.right) * Quaternion.AngleAxis (xRotation, Vector3.up);
											
											if (xRotation != xRotationOld || yRotation != yRotationOld) 
											{
													isRotating = true;
													
													CameraMovHeartPrev.allFramed = false;
													CameraMovHeartPrev.antView = false;
													CameraMovHeartPrev.posView = false;
													CameraMovHeartPrev.latView = false;
													CameraMovHeartPrev.medView = false;
													CameraMovHeartPrev.supView = false;
													CameraMovHeartPrev.infView = false;
											}
									}								
											
								}
						}
						
						
	
		//touch device control: swipe
						else 
						{
								//check if there is just finger touching the screen
								if (Input.touchCount == 1 && drag == false)
								{
										// Get movement of the finger since last frame
										touch = Input.GetTouch(0);
										
										// A new touch resets all positions and drag values, so
										// deltas from the previous gesture are not carried over.
										if(touch.phase == TouchPhase.Began)
										{
												//do not use the ortographic ani while user wants to rotate manually
												CameraMovHeartPrev.orthoViewAni = false;
				
												xRotationOld = xRotation;
												yRotationOld = yRotation;
												
												touchPos   = Vector2.zero;
												touchLastPos = Vector2.zero;
												touchOldPos    = Vector2.zero;
												touchDeltaPosition   = Vector2.zero;
												
												dragMagnitudeX = 0;
												dragMagnitudeY = 0;
												
												touchPos = touch.position;
												touchOldPos = touchPos;
												
												isRotating = false;
												
										}
										else if(touch.phase == TouchPhase.Moved)
										{
												touchDeltaPosition = touch.position - touchPos;
												touchLastPos = touchPos;
												touchPos = touch.position;
												
												// Dividing by the screen size makes speed
												// independent of resolution: 108 px on a 1080 px
												// wide screen gives 0.1, which is 25 degrees.
												dragMagnitudeX = touchDeltaPosition.x / (float)Screen.width;
												dragMagnitudeY = touchDeltaPosition.y / (float)Screen.height;
										}
										else if(touch.phase == TouchPhase.Stationary)
										{
												// Zeroing the drag stops a stationary finger from
												// reapplying the last frame's delta.
												touchLastPos = touchPos;
												touchPos = touch.position;
												
												dragMagnitudeX = 0;
												dragMagnitudeY = 0;
										}
										else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
										{
												//set drag magnitude to 0
												dragMagnitudeX = 0;
												dragMagnitudeY = 0;
										}								
										
										//calc rotation
										xRotation += -dragMagnitudeX * rotSpeedTouch;
										yRotation += dragMagnitudeY * rotSpeedTouch;
										
										//rotate
										if(Mathf.Abs(xRotation - xRotationOld) > 2 || Mathf.Abs(yRotation - yRotationOld) > 2)
										{
												transform.rotation = Quaternion.AngleAxis(yRotation, Vector3.right) * Quaternion.AngleAxis(xRotation, Vector3.up);
												
												// touchOldPos is the position where the touch began,
												// so isRotating is set only once the finger has left
												// that point.
												if(touchPos != touchOldPos)
												{
														isRotating = true;
														
														CameraMovHeartPrev.allFramed = false;
														CameraMovHeartPrev.antView = false;
														CameraMovHeartPrev.posView = false;
														CameraMovHeartPrev.latView = false;
														CameraMovHeartPrev.medView = false;
														CameraMovHeartPrev.supView = false;
														CameraMovHeartPrev.infView = false;
												}
										}
								}else if (Input.touchCount > 1)
								{
										//if more than one finger is on touch it is no drag, so don't allow rotation
										drag = true;
								}else if (Input.touchCount == 0)
								{
										//if all fingers are lifted again, you can drag
										drag = false;
								}
						}
				}
				
		}
}
