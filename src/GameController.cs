/*
 * Runs the game loop. Cups spawn at the first waypoint and move along m_points each frame, and
 * balls fall into them through a main gate that opens while the player presses and closes on
 * release. A pair of side gates alternates open and shut on a timer. Cup triggers report entering
 * balls for scoring, and the fall trigger reports lost balls. A cup that wraps past the last
 * waypoint spins once to spill its balls, and an empty cup heading for waypoint 12 is sent off
 * screen. The game ends when no cups or no balls remain, which saves the score and shows the game
 * over screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour, LevelInfo 
{
    public AudioClip m_buttonAudioClip;
    public AudioClip m_dropFishAudioClip;
    public AudioClip m_GameOverAudioClip;
    public AudioClip m_RemoveBowlAudioClip;
	public GameObject m_ratingScreenPrefab;
	public GameObject m_ratingScreenWithoutAdsPrefab;
	public GameObject m_pauseScreenPrefab;
	/// <summary>
	/// Waypoints of the cup path in order. Index 0 is the spawn point, and index 8 is where cups
	/// freeze their balls. Update wraps a cup's target from the last index back to 0.
	/// </summary>
	public GameObject[] m_points;
	public GameObject m_cupPrefab;
	public GameObject m_ballPrefab;
	public GameObject m_gate1;
	public GameObject m_gate2;
	public GameObject m_gate3;
	public GameObject m_gate4;
	public GameObject m_gate5;
	public GameObject m_gate6;
	public GameObject m_moveOutPoint;
	public TextMesh m_ballsLeftTM;
	public TextMesh m_scoreTM;
    public GameObject m_gameOverScreenPrefab;
    public GameObject m_HelpScreen;

    /// <summary>
    /// Scales every cup, gate and spill motion; cups move at this many units per second.
    /// </summary>
    public float m_speed = 1.0f;
    /// <summary>
    /// Cups still on the path, in spawn order, so the last entry is the newest cup.
    /// </summary>
    List<GameObject> m_cups = new List<GameObject>();
    List<GameObject> m_balls = new List<GameObject>();
    /// <summary>
    /// Cups waiting for MoveOutCup, which takes them from the front.
    /// </summary>
    List<GameObject> m_animateOutCup = new List<GameObject>();
    
    private bool m_bPause = false;
    /// <summary>
    /// Cups left to spawn over the whole game. Once it reaches zero no more are made, so the path
    /// can run out of cups.
    /// </summary>
    private int m_nCupsToCreate = 7;
    /// <summary>
    /// True while the main gate is held. The open and close coroutines check it each frame, so only
    /// the one matching the latest input keeps moving the gates.
    /// </summary>
    private bool m_bGateOpen = false;
    /// <summary>
    /// Adds up frame time. When it passes m_durationToOpenLeftAndRightGates it resets to zero and
    /// one side gate cycle starts.
    /// </summary>
    private float m_timeToOpenLeftAndRightGates = 0.0f;
    private float m_durationToOpenLeftAndRightGates = 4.0f; // time stamp between side gate activations
    private float m_durationOfLeftAndRightGatesKeptOpen = 1.0f;
    /// <summary>
    /// Flipped at the start of each cycle, so the first cycle uses 2 and swings gates 5 and 6.
    /// </summary>
    private int m_gatesOpenTurn = 1; // 1 means left.2 means right
    /// <summary>
    /// Carries a cup index from Update to SpillOut, which reads it once when the coroutine starts.
    /// </summary>
    private int m_spillOutCupIndex = 0;
    private int m_score = 0;
    /// <summary>
    /// Copied from m_points[8] in Start; a cup within 0.1 of it has its balls made kinematic.
    /// </summary>
    private Vector3 m_makeKinemeticPoint = Vector3.zero;
    /// <summary>
    /// Set once by ShowGameOver, so the end-of-game work runs at most once and Update stops.
    /// </summary>
    private bool m_bGameOver = false;

	// Use this for initialization
	void Start () 
    {
        // m_points must have at least nine entries for this index.
        m_makeKinemeticPoint = m_points[8].transform.position;
        WorkOnBackgroundSounds();

        // A saved value of 1 shows the help screen and pauses Update until ContinueFromPausedState
        // is called.
        int showHelp = PreviewLabs.PlayerPrefs.GetInt("ShowHelp", 0);
        if (showHelp == 1)
        {
            // show the help screen and pause
            m_bPause = true;
            m_HelpScreen.SetActive(true);
        }

        // Only the first cup spawns here; Update spawns the rest as spacing allows.
        CreateNewCup(m_points[0].transform.position, 0);

        // Balls placed in the scene beforehand form the starting ball list and the Fishes count.
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
        foreach (GameObject ball in balls)
        {
            m_balls.Add(ball);
        }
        m_ballsLeftTM.text = "Fishes : " + m_balls.Count;
        m_scoreTM.text = "Score: " + m_score;
	}

    /// <summary>
    /// Spawns a cup at pos and aims it at the waypoint after pointsIndex, wrapping to 0 past the
    /// end. For example, pointsIndex 0 gives target 1. Does nothing once the cup budget is spent.
    /// </summary>
    void CreateNewCup(Vector3 pos, int pointsIndex)
    {
        if (m_nCupsToCreate > 0)
        {
            GameObject cup = (GameObject)Instantiate(m_cupPrefab, pos, m_cupPrefab.transform.rotation);
            pointsIndex++;
            if (pointsIndex > m_points.Length-1)
            {
                pointsIndex = 0;
            }
            cup.GetComponent<Cup>().m_pointIndex = pointsIndex;
            m_cups.Add(cup);
            m_nCupsToCreate--;
        }
    }

    private void CreateBallAt(Vector3 pos)
    {
        GameObject ball = (GameObject)Instantiate(m_ballPrefab, pos, m_ballPrefab.transform.rotation);
        m_balls.Add(ball);
    }

    /// <summary>
    /// Drops 50 balls at one fixed point, one every 0.05 seconds, about 2.5 seconds in all.
    /// </summary>
    IEnumerator CreateBalls()
    {
        for (int i = 0; i < 50; i++)
        {
            CreateBallAt(new Vector3(0.0f, 2.6f, 0.0f));
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Takes the oldest queued cup, so each start of this coroutine must follow one Add to
    /// m_animateOutCup. The cup slides toward m_moveOutPoint at m_speed units per second and is
    /// destroyed within 0.1 of it, with the removal sound if sound is enabled.
    /// </summary>
    IEnumerator MoveOutCup()
    {
        GameObject cup = m_animateOutCup[0];
        m_animateOutCup.RemoveAt(0);
        Vector3 targetPos = m_moveOutPoint.transform.position;

        while (true)
        {
            cup.transform.position = Vector3.MoveTowards(cup.transform.position, targetPos, m_speed * Time.deltaTime);
            if (Vector3.Distance(cup.transform.position, targetPos) < 0.1f)
            {
                Destroy(cup);
				if (SoundManager.IsSoundEnabled())
				{
					AudioSource.PlayClipAtPoint(m_RemoveBowlAudioClip, new Vector3(0.0f, 0.0f, Camera.main.transform.position.z));
				}
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Swings gates 1 and 2 to -90 and 90 degrees. Step grows by 2 times m_speed per second, so the
    /// swing takes about 0.5 seconds at speed 1. A release during the swing clears m_bGateOpen,
    /// which stops this loop and skips the final snap, so CloseMainGate carries on from the current
    /// angle.
    /// </summary>
    IEnumerator OpenMainGate()
    {
        Quaternion targetRotation1 = Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f));
        Quaternion startRotation1 = m_gate1.transform.rotation;
        Quaternion targetRotation2 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
        Quaternion startRotation2 = m_gate2.transform.rotation;

        float step = 0.0f;
        while (step < 1.0f && m_bGateOpen)
        {
            m_gate1.transform.rotation = Quaternion.Slerp(startRotation1, targetRotation1, step);
            m_gate2.transform.rotation = Quaternion.Slerp(startRotation2, targetRotation2, step);
            step += 2.0f * m_speed * Time.deltaTime;
            yield return null;
        }
        if (m_bGateOpen)
        {
            m_gate1.transform.rotation = targetRotation1;
            m_gate2.transform.rotation = targetRotation2;
        }
    }

    /// <summary>
    /// Mirrors OpenMainGate: it returns both gates to 0 degrees and gives way if m_bGateOpen turns
    /// true first.
    /// </summary>
    IEnumerator CloseMainGate()
    {
        Quaternion targetRotation1 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
        Quaternion startRotation1 = m_gate1.transform.rotation;
        Quaternion targetRotation2 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
        Quaternion startRotation2 = m_gate2.transform.rotation;

        float step = 0.0f;
        while (step < 1.0f && !m_bGateOpen)
        {
            m_gate1.transform.rotation = Quaternion.Slerp(startRotation1, targetRotation1, step);
            m_gate2.transform.rotation = Quaternion.Slerp(startRotation2, targetRotation2, step);
            step += 2.0f * m_speed * Time.deltaTime;
            yield return null;
        }
        if (!m_bGateOpen)
        {
            m_gate1.transform.rotation = targetRotation1;
            m_gate2.transform.rotation = targetRotation2;
        }
    }

    /// <summary>
    /// One side gate cycle flips m_gatesOpenTurn, opens the chosen pair to -90 and 90 degrees, then
    /// closes it back to 0. Each half adds 2.5 times m_speed per second to step, so at speed 1 the
    /// full cycle takes about 0.8 seconds, well inside the 4-second gap between cycles.
    /// </summary>
    IEnumerator OpenLeftAndRightGates()
    {
        m_gatesOpenTurn = (m_gatesOpenTurn == 1) ? 2 : 1;

        // A value of 1 drives gates 3 and 4; any other value drives gates 5 and 6.
        if (m_gatesOpenTurn == 1)
        {
            Quaternion targetRotation1 = Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f));
            Quaternion startRotation1 = m_gate3.transform.rotation;
            Quaternion targetRotation2 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
            Quaternion startRotation2 = m_gate4.transform.rotation;

            float step = 0.0f;
            while (step < 1.0f)
            {
                m_gate3.transform.rotation = Quaternion.Slerp(startRotation1, targetRotation1, step);
                m_gate4.transform.rotation = Quaternion.Slerp(startRotation2, targetRotation2, step);
                step += 2.5f * m_speed * Time.deltaTime;
                yield return null;
            }
            // Snaps to the exact angle, since the loop ends as soon as step passes 1 without
            // applying the last rotation.
            m_gate3.transform.rotation = targetRotation1;
            m_gate4.transform.rotation = targetRotation2;

            targetRotation1 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            startRotation1 = m_gate3.transform.rotation;
            targetRotation2 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            startRotation2 = m_gate4.transform.rotation;

            step = 0.0f;
            while (step < 1.0f)
            {
                m_gate3.transform.rotation = Quaternion.Slerp(startRotation1, targetRotation1, step);
                m_gate4.transform.rotation = Quaternion.Slerp(startRotation2, targetRotation2, step);
                step += 2.5f * m_speed * Time.deltaTime;
                yield return null;
            }
            m_gate3.transform.rotation = targetRotation1;
            m_gate4.transform.rotation = targetRotation2;
        }
        else
        {
            Quaternion targetRotation1 = Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f));
            Quaternion startRotation1 = m_gate5.transform.rotation;
            Quaternion targetRotation2 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
            Quaternion startRotation2 = m_gate6.transform.rotation;

            float step = 0.0f;
            while (step < 1.0f)
            {
                m_gate5.transform.rotation = Quaternion.Slerp(startRotation1, targetRotation1, step);
                m_gate6.transform.rotation = Quaternion.Slerp(startRotation2, targetRotation2, step);
                step += 2.5f * m_speed * Time.deltaTime;
                yield return null;
            }
            m_gate5.transform.rotation = targetRotation1;
            m_gate6.transform.rotation = targetRotation2;

            targetRotation1 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            startRotation1 = m_gate5.transform.rotation;
            targetRotation2 = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            startRotation2 = m_gate6.transform.rotation;

            step = 0.0f;
            while (step < 1.0f)
            {
                m_gate5.transform.rotation = Quaternion.Slerp(startRotation1, targetRotation1, step);
                m_gate6.transform.rotation = Quaternion.Slerp(startRotation2, targetRotation2, step);
                step += 2.5f * m_speed * Time.deltaTime;
                yield return null;
            }
            m_gate5.transform.rotation = targetRotation1;
            m_gate6.transform.rotation = targetRotation2;
        }
    }

    /// <summary>
    /// Releases the cup's balls to physics, then turns the cup one full circle. At speed 1 each of
    /// the three stages takes about 0.83 seconds (step grows by 1.2 times m_speed per second).
    /// </summary>
    IEnumerator SpillOut()
    {
        GameObject cup = m_cups[m_spillOutCupIndex];
        cup.GetComponent<Cup>().SetBallsDynamic();

        // The turn runs in three 120-degree stages because Slerp takes the shortest path. One jump
        // to -360 equals the start rotation and would not move the cup at all.
        Vector3 targetEulerAngles = new Vector3(0.0f, 0.0f, -120.0f);
        Quaternion targetRotation = Quaternion.Euler(targetEulerAngles);
        Quaternion startRotation = cup.transform.rotation;

        float step = 0.0f;
        while (step < 1.0f)
        {
            cup.transform.rotation = Quaternion.Slerp(startRotation, targetRotation, step);
            step += 1.2f * m_speed * Time.deltaTime;
            yield return null;
        }
        cup.transform.rotation = targetRotation;

        targetEulerAngles = new Vector3(0.0f, 0.0f, -240.0f);
        targetRotation = Quaternion.Euler(targetEulerAngles);
        startRotation = cup.transform.rotation;

        step = 0.0f;
        while (step < 1.0f)
        {
            cup.transform.rotation = Quaternion.Slerp(startRotation, targetRotation, step);
            step += 1.2f * m_speed * Time.deltaTime;
            yield return null;
        }
        cup.transform.rotation = targetRotation;

        targetEulerAngles = new Vector3(0.0f, 0.0f, -360.0f);
        targetRotation = Quaternion.Euler(targetEulerAngles);
        startRotation = cup.transform.rotation;

        step = 0.0f;
        while (step < 1.0f)
        {
            cup.transform.rotation = Quaternion.Slerp(startRotation, targetRotation, step);
            step += 1.2f * m_speed * Time.deltaTime;
            yield return null;
        }
        cup.transform.rotation = targetRotation;
    }

    /// <summary>
    /// Drops the ball from the live list at once but destroys it one second later, then updates the
    /// count and checks whether any balls are left.
    /// </summary>
    public void BallDead(GameObject ball)
    {
        m_balls.Remove(ball);
        Destroy(ball, 1.0f);
        m_ballsLeftTM.text = "Fishes : " + m_balls.Count;
        CheckForGameOver();
    }

    /// <summary>
    /// Scores the ball's current value before raising it, so one ball scores 1, then 2, then 3 on
    /// successive cup entries.
    /// </summary>
    public void BallEnteredCup(GameObject ball)
    {
        m_score += ball.GetComponent<Ball>().m_value;
        ball.GetComponent<Ball>().IncreaseValue();
        m_scoreTM.text = "Score: " + m_score;
    }

    private void CheckForGameOver()
    {
        if (m_cups.Count == 0 || m_balls.Count == 0)
        {
            ShowGameOver();
        }
    }

    /// <summary>
    /// Stores the score and replaces the high score only when it is strictly higher, which also
    /// sets the celebration flag. A score equal to the high score changes neither.
    /// </summary>
    private void ShowGameOver()
    {
        if (m_bGameOver)
        {
            return;
        }
        m_bGameOver = true;
        audio.Stop();
        PreviewLabs.PlayerPrefs.SetInt("Score", m_score);
        int hs = PreviewLabs.PlayerPrefs.GetInt("HighScore", 0);
        if (m_score > hs)
        {
            PreviewLabs.PlayerPrefs.SetInt("HighScore", m_score);
            PreviewLabs.PlayerPrefs.SetBool("ShowHighCelebration", true);
        }
        // Writes the prefs out before the game over sound and screen.
        PreviewLabs.PlayerPrefs.Flush();

		if (SoundManager.IsSoundEnabled())
		{
			AudioSource.PlayClipAtPoint(m_GameOverAudioClip, new Vector3(0.0f, 0.0f, Camera.main.transform.position.z));
		}

        Instantiate(m_gameOverScreenPrefab, m_gameOverScreenPrefab.transform.position, m_gameOverScreenPrefab.transform.rotation);
    }

	// Update is called once per frame
	void Update ()
    {
        // Pause and game over both freeze cup movement, spawning, the side gate timer and this
        // object's input.
        if (m_bPause)
        {
            return;
        }

        if (m_bGameOver)
        {
            return;
        }

		// Escape or Menu pauses and opens the rating screen, skipping the rest of this frame.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			m_bPause = true;
			Instantiate(m_ratingScreenPrefab, m_ratingScreenPrefab.transform.position, m_ratingScreenPrefab.transform.rotation);
			return;
		}

        HandleTouchActions();

        // Each cup moves at m_speed units per second toward its target waypoint, and the target
        // advances once the cup is within 0.1 of it.
        for (int i = 0; i < m_cups.Count; i++)
        {
            GameObject cup = m_cups[i];
            int pointIndex = cup.GetComponent<Cup>().m_pointIndex;
            Vector3 targetPos = m_points[pointIndex].transform.position;

            cup.transform.position = Vector3.MoveTowards(cup.transform.position, targetPos, m_speed * Time.deltaTime);
            if (Vector3.Distance(cup.transform.position, targetPos) < 0.1f)
            {
                // Wrapping past the last waypoint completes a lap: the cup heads back to waypoint
                // 0 and SpillOut starts for this cup index.
                pointIndex++;
                if (pointIndex > m_points.Length-1)
                {
                    pointIndex = 0;

                    m_spillOutCupIndex = i;
                    StartCoroutine("SpillOut");
                }
                cup.GetComponent<Cup>().m_pointIndex = pointIndex;
            }
            else if(pointIndex == 12 && cup.GetComponent<Cup>().m_enterTrigger.m_nBallsInside <= 0)
            {
                // An empty cup still travelling toward waypoint 12 leaves the path and is queued
                // for MoveOutCup. Stepping i back keeps the next cup, which shifts into slot i,
                // from being skipped.
                m_cups.RemoveAt(i);
                i--;
                m_animateOutCup.Add(cup);
                StartCoroutine("MoveOutCup");
                CheckForGameOver();
            }

            // Balls in a cup passing m_points[8] are frozen and parented so they ride with it.
            if (Vector3.Distance(cup.transform.position, m_makeKinemeticPoint) < 0.1f)
            {
                cup.GetComponent<Cup>().SetBallsKinematic();
            }
        }

        // A new cup spawns only once the newest cup is more than 2.35 units from the spawn point,
        // which spaces the cups along the path.
        if(m_nCupsToCreate > 0)
        {
            GameObject lastCup = m_cups[m_cups.Count - 1];
            if (Vector3.Distance(lastCup.transform.position, m_points[0].transform.position) > 2.35f)
            {
                CreateNewCup(m_points[0].transform.position, 0);
            }
        }

        // Starts a side gate cycle every m_durationToOpenLeftAndRightGates seconds, 4 by default.
        m_timeToOpenLeftAndRightGates += Time.deltaTime;
        if (m_timeToOpenLeftAndRightGates > m_durationToOpenLeftAndRightGates)
        {
            m_timeToOpenLeftAndRightGates = 0.0f;
            StartCoroutine("OpenLeftAndRightGates");
        }
	}

    /// <summary>
    /// On iPhone, Android and WP8 players the phase of the first touch drives the handlers.
    /// Elsewhere the left mouse button does, and it has no cancel path.
    /// </summary>
    private void HandleTouchActions()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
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
    /// A raycast hit on a Button-tagged object presses it and plays the click sound. A hit on
    /// anything else opens the main gate, and a press that hits nothing does neither.
    /// </summary>
    private void TouchDownAt(Vector3 position)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        if(Physics.Raycast(ray,out hit, 1000)) 
        {
            if(hit.transform.tag == "Button")
            {
                ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
                buttonState.TouchDown();
				if (SoundManager.IsSoundEnabled())
				{
					AudioSource.PlayClipAtPoint(m_buttonAudioClip, new Vector3(0.0f, 0.0f, Camera.main.transform.position.z));
				}
            }
            else
            {
                m_bGateOpen = true;
                StartCoroutine("OpenMainGate");
            }
        }
    }

    /// <summary>
    /// A button counts only if TouchDownAt already pressed it, so a press that starts elsewhere and
    /// ends on the pause button does nothing.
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
                    if (hit.transform.name == "PauseButton")
                    {
                        m_bPause = true;
                        Instantiate(m_pauseScreenPrefab, m_pauseScreenPrefab.transform.position, m_pauseScreenPrefab.transform.rotation);
                    }
                }
            }
        }


        // The gate closes on any release, whether or not the ray hit something, and the drop sound
        // plays.
        if (m_bGateOpen)
        {
            m_bGateOpen = false;
			if (SoundManager.IsSoundEnabled())
			{
				AudioSource.PlayClipAtPoint(m_dropFishAudioClip, new Vector3(0.0f, 0.0f, Camera.main.transform.position.z));
			}
            StartCoroutine("CloseMainGate");
        }

        // Every button is released afterwards, so none stays pressed when the finger ends
        // somewhere else.
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
        foreach(GameObject button in buttons)
        {
            ButtonState buttonState = button.GetComponent<ButtonState>();
            if (buttonState != null)
            {
                buttonState.TouchUp();
            }
        }
    }

    /// <summary>
    /// Only resets the buttons; a cancelled touch leaves the main gate as it is.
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

    #region LevelInfo Members

	public string GetAsString()
    {
        return string.Empty;
    }

    #endregion

    /// <summary>
    /// Hides the help screen and resumes Update; HelpController calls this when its OK button is
    /// released.
    /// </summary>
    public void ContinueFromPausedState()
    {
        m_HelpScreen.SetActive(false);
        m_bPause = false;
    }

    /// <summary>
    /// Plays or stops this object's background audio to match the sound setting; Start calls it
    /// once.
    /// </summary>
    public void WorkOnBackgroundSounds()
    {
        if (SoundManager.IsSoundEnabled())
        {
            audio.Play();
        }
        else
        {
            audio.Stop();
        }
    }

    public void OnApplicationQuit()
    {
        Utilities.EndSessionLog();
    }
}
