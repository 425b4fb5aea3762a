/*
 * Shows the last score and the high score from PreviewLabs PlayerPrefs, and marks a new high score
 * once when a flag asks for it. Escape, joystick button 5, ReplayButton or MenuButton chooses a
 * destination in m_nextscreen and sets m_bPause so that later input is ignored. If a TGCustomAds
 * object exists, its interstitial is shown, and the scene loads when the ad-closed callback
 * arrives. Without one, the scene loads at once. Touch input is read on mobile players and the
 * mouse elsewhere, and buttons are found by raycasting.
 */
using UnityEngine;

public class GameOverScreenController : MonoBehaviour
{
	public AudioClip m_buttonAudioClip = null;
		
	public TextMesh m_highScore;
	public TextMesh m_currentScore;

	/// <summary>
	/// Set once a destination is chosen or an ad starts, so Update returns before reading any more
	/// input.
	/// </summary>
	private bool m_bPause = false;
	private TGCustomAds	m_customAds = null;
	/// <summary>
	/// 0 means no destination, 1 loads Menu and 2 loads GamePlay, as MoveToNextScreen reads it.
	/// </summary>
	private int m_nextscreen = 0;

	// Use this for initialization
	void Start ()
	{
		GameObject adsObject = GameObject.FindGameObjectWithTag("TGCustomAds");
		// Stays null when no object carries the tag, and every navigation path then calls
		// MoveToNextScreen directly.
		m_customAds = adsObject==null?null:adsObject.GetComponent<TGCustomAds>();
		
		if(m_customAds!=null)
		{
			// Gives the ads component this GameObject; OnDisable clears it again.
			m_customAds.SetDelegate(gameObject);
		}
		
		m_currentScore.text = "Score: " + PreviewLabs.PlayerPrefs.GetInt ("Score", 0);
		m_highScore.text = "High: " + PreviewLabs.PlayerPrefs.GetInt ("HighScore", 0);
		// The flag is cleared and flushed right after the celebration text is set, so a later
		// visit shows the plain High text unless the flag is set true again.
		if (PreviewLabs.PlayerPrefs.GetBool ("ShowHighCelebration", false)) {
			CelebrateHighScore();
			PreviewLabs.PlayerPrefs.SetBool ("ShowHighCelebration", false);
			PreviewLabs.PlayerPrefs.Flush ();
		}
	}
	
	void OnDisable()
	{
		if(m_customAds != null)
		{
			m_customAds.SetDelegate(null);
		}
	}

	void CelebrateHighScore ()
	{
		m_highScore.text = "New High: " + PreviewLabs.PlayerPrefs.GetInt ("HighScore", 0);
	}

	void Update ()
	{
		if(m_bPause)
		{
			return;
		}
		
		// This acts like ReplayButton and goes to GamePlay, but unlike it, it leaves ShowHelp
		// unchanged.
		if ((Input.GetKeyDown (KeyCode.Escape)) || (Input.GetKeyDown (KeyCode.JoystickButton5))) 
		{
			m_bPause = true;
			m_nextscreen = 2;
			// With ads present, the scene load waits for
			// OnCustomCustomFullScreenAdsClosedFromTGCustomAds.
			if(m_customAds!=null) m_customAds.ShowInterstitial ();
			else MoveToNextScreen();

			return;
		}
		
		HandleTouchActions ();
	}
		
	private void HandleTouchActions ()
	{
		// Only touch 0 is read, and its phase can match at most one of the three checks in a
		// frame.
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
					if (hit.transform.name == "ReplayButton") {
						// Sets ShowHelp to 0 and flushes it before replaying.
						PreviewLabs.PlayerPrefs.SetInt ("ShowHelp", 0);
						PreviewLabs.PlayerPrefs.Flush ();
						m_bPause = true;
						m_nextscreen = 2;
						if(m_customAds!=null) m_customAds.ShowInterstitial ();
						else MoveToNextScreen();
						
					} else if (hit.transform.name == "MenuButton") {
						m_bPause = true;
						m_nextscreen = 1;
						if(m_customAds!=null) m_customAds.ShowInterstitial ();
						else MoveToNextScreen();
						
					} else if (hit.transform.name == "ShareButton") {
						Utilities.Share ("Hey, I Socred " + PreviewLabs.PlayerPrefs.GetInt ("HighScore", 0) + "  in a  100 Fishes game: ");
					}else if (hit.transform.name == "RateButton") {
						Utilities.GotoRating ();
					}
				}
			}
		}
		
		// Every Button-tagged object is released after any release, even one that hit nothing, so
		// no button stays shown as pressed.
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
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i=0; i<buttons.Length; i++) {
			ButtonState buttonState = buttons [i].GetComponent("ButtonState") as ButtonState;
			if (buttonState != null) {
				buttonState.TouchUp ();
			}
		}
	}
	
	
	void MoveToNextScreen ()
	{
		// Any other value, such as 0, loads nothing.
		if(m_nextscreen == 1)
			Application.LoadLevel ("Menu");
		else if(m_nextscreen == 2)
			Application.LoadLevel ("GamePlay");
		
	}
	
	public void OnCustomFullScreenAdsAvailableFromTGCustomAds ()
	{
	}
		
	public void OnCustomCustomFullScreenAdsStartedFromTGCustomAds()
	{
		// Blocks input while the full-screen ad is showing.
		m_bPause = true;
	}
	
	/// <summary>
	/// Loads whatever screen was chosen before the ad; if none was chosen, input resumes.
	/// </summary>
	public void OnCustomCustomFullScreenAdsClosedFromTGCustomAds ()
	{
		// Example: if an ad closes while m_nextscreen is 0, input resumes and MoveToNextScreen
		// loads nothing.
		if(m_nextscreen == 0) m_bPause = false;
		MoveToNextScreen();
	}
}
