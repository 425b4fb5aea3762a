/*
 * Handles input for the help screen. It shows the saved high score and presses buttons under a
 * touch or click. When the OK button is released after a press, it tells the game controller to
 * hide the help and resume. Touch and mouse input follow the game controller's pattern, but no
 * gate is involved.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {

    public AudioClip m_buttonAudioClip;
    public TextMesh m_HighScoreTM;

    private GameController m_GameController;

	// Use this for initialization
	void Start () {
        m_GameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // Shows 0 when no high score has been saved yet.
        m_HighScoreTM.text = "" + PreviewLabs.PlayerPrefs.GetInt("HighScore", 0);
	}
	
	// Update is called once per frame
	void Update () {

        // This runs even while the game controller is paused, and during that time it is the only
        // input handler acting.
        HandleTouchActions();
	}

    private void HandleTouchActions()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    TouchDownAt(Input.GetTouch(0).position);
                }
            }
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    TouchUpAt(Input.GetTouch(0).position);
                }
            }
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    TouchCanceled(Input.GetTouch(0).position);
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                TouchDownAt(Input.mousePosition);
            }
            if (Input.GetMouseButtonUp(0))
            {
                TouchUpAt(Input.mousePosition);
            }
        }
    }

    /// <summary>
    /// Only Button-tagged hits count here. A hit on anything else is ignored, so the help screen
    /// never opens the main gate.
    /// </summary>
    private void TouchDownAt(Vector3 position)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        if(Physics.Raycast(ray,out hit, 1000)) 
        {
			if (hit.transform.tag == "Button")
			{
			    ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
			    buttonState.TouchDown();
				if (SoundManager.IsSoundEnabled())
				{
					AudioSource.PlayClipAtPoint(m_buttonAudioClip, new Vector3(0.0f, 0.0f, Camera.main.transform.position.z));
				}
			}
        }
    }

    /// <summary>
    /// Acts only on a button that TouchDownAt already pressed, and only the one named OKButton
    /// resumes the game.
    /// </summary>
    private void TouchUpAt(Vector3 position)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.transform.tag == "Button")
            {
                ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
                if (buttonState.m_bPressed)
                {
                    if (hit.transform.name == "OKButton")
                    {
                        m_GameController.ContinueFromPausedState();
                    }
                }
            }
        }

        // Every button is released afterwards, so none stays pressed when the touch ends somewhere
        // else.
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
        foreach (GameObject button in buttons)
        {
            ButtonState buttonState = button.GetComponent<ButtonState>();
            if (buttonState != null)
            {
                buttonState.TouchUp();
            }
        }

    }

    /// <summary>
    /// Only resets the buttons, the same as the game controller's cancel path.
    /// </summary>
    private void TouchCanceled(Vector3 position)
    {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
        foreach (GameObject button in buttons)
        {
            ButtonState buttonState = button.GetComponent<ButtonState>();
            if (buttonState != null)
            {
                buttonState.TouchUp();
            }
        }
    }
}
