/*
 * Runs a help overlay that closes on Escape or on a released CloseButton. Closing calls
 * ContinueFromPausedState on a GameController or a MenuController, each found by its tag, and then
 * destroys this object. Touch input is read on mobile players and the mouse elsewhere. Buttons are
 * pressed by raycast and released together, as on the other screens.
 */
using UnityEngine;

public class HelpScreenController : MonoBehaviour
{
	public AudioClip m_buttonAudioClip = null;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ((Input.GetKeyDown (KeyCode.Escape))) 
		{			
			// The two lookups are independent, so the overlay can resume a game, a menu, both or
			// neither, depending on which tagged objects exist.
			GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
			if(gameControllerObject){
				GameController gameController = gameControllerObject.GetComponent<GameController>();
				gameController.ContinueFromPausedState();
			}
			
			GameObject menuGameObject = GameObject.FindGameObjectWithTag("MenuController");
			if(menuGameObject){
				MenuController menuController = menuGameObject.GetComponent<MenuController>();
				menuController.ContinueFromPausedState();
			}
			
			// On Escape the object is destroyed at once, and the return skips touch handling for
			// this frame.
			GameObject.DestroyObject(gameObject);
			return;
		}
		
		HandleTouchActions ();
	}
		
	private void HandleTouchActions ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					TouchDownAt (Input.GetTouch (0).position);
				}
			}
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					TouchUpAt (Input.GetTouch (0).position);
				}
			}
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Canceled) {
					TouchCanceled (Input.GetTouch (0).position);
				}
			}
		} else {
			
			if (Input.GetMouseButtonDown (0)) {
				TouchDownAt (Input.mousePosition);
			}
			if (Input.GetMouseButtonUp (0)) {
				TouchUpAt (Input.mousePosition);
			}
		}
	}
	

	private void TouchDownAt (Vector3 position)
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();
		// Raycasts up to 1000 units from the main camera. A Button-tagged hit is pressed, and a
		// click plays at the camera's depth if sound is enabled.
		if (Physics.Raycast (ray, out hit, 1000f)) {
			if (hit.transform.tag == "Button") {				
				ButtonState buttonState = hit.transform.GetComponent("ButtonState") as ButtonState;
				buttonState.TouchDown ();
				if (SoundManager.IsSoundEnabled ())
					AudioSource.PlayClipAtPoint (m_buttonAudioClip, new Vector3 (0, 0, Camera.main.transform.position.z));

			}
		}
	}

	

	private void TouchUpAt (Vector3 position)
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast (ray, out hit, 1000f)) {
			if (hit.transform.tag == "Button") {
				ButtonState buttonState = hit.transform.GetComponent("ButtonState") as ButtonState;
				// A release counts only if the hit button's ButtonState reports m_bPressed.
				if (buttonState.m_bPressed) {
					if (hit.transform.name == "CloseButton") {						
						GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
						if(gameControllerObject){
							GameController gameController = gameControllerObject.GetComponent<GameController>();
							gameController.ContinueFromPausedState();
							
						}
						
						GameObject menuGameObject = GameObject.FindGameObjectWithTag("MenuController");
						if(menuGameObject){
							MenuController menuController = menuGameObject.GetComponent<MenuController>();
							menuController.ContinueFromPausedState();
						}
						
						// This destruction waits 0.1 seconds, unlike the Escape path. The return
						// also skips the loop below, so the other buttons get no TouchUp here.
						GameObject.DestroyObject(gameObject, 0.1f);
						return;
					}
				}
			}
		}
		
		// Releases every Button-tagged object after any release that did not close the overlay.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i=0; i<buttons.Length; i++) {
			ButtonState buttonState = buttons [i].GetComponent("ButtonState") as ButtonState;
			if (buttonState != null) {
				buttonState.TouchUp ();
			}
		}
	}
	


	private void TouchCanceled (Vector3 position)
	{
		// A cancelled touch releases all buttons without acting on any of them.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i=0; i<buttons.Length; i++) {
			ButtonState buttonState = buttons [i].GetComponent("ButtonState") as ButtonState;
			if (buttonState != null) {
				buttonState.TouchUp ();
			}
		}
	}
}
