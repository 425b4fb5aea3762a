/*
 * Counts and remembers the balls inside a cup's trigger area and reports each entry to the game
 * controller for scoring. It can freeze the held balls onto the cup as kinematic children, or
 * release them back to physics.
 */
using UnityEngine;
using System.Collections.Generic;

public class CupEnterTrigger : MonoBehaviour 
{

    /// <summary>
    /// The controller reads this count: an empty cup heading for waypoint 12 is sent off screen.
    /// </summary>
    public int m_nBallsInside = 0;
    private GameController m_gameController;
    List<GameObject> m_balls = new List<GameObject>();

    private void Start()
    {
        m_gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ball")
        {
            m_nBallsInside++;
            m_balls.Add(other.gameObject);
            m_gameController.BallEnteredCup(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Ball")
        {
            m_nBallsInside--;
            m_balls.Remove(other.gameObject);
        }
    }

    public void SetBallsDynamic()
    {
        for (int i = 0; i < m_balls.Count; i++)
        {
            // Unparenting before physics is turned back on lets the balls fall on their own
            // instead of following the turning cup.
            m_balls[i].transform.parent = null;
            m_balls[i].rigidbody2D.isKinematic = false;
        }
    }

    public void SetBallsKinematic()
    {
        for (int i = 0; i < m_balls.Count; i++)
        {
            // Kinematic balls parented to the cup move with it along the path.
            m_balls[i].rigidbody2D.isKinematic = true;
            m_balls[i].transform.parent = this.transform;
        }
    }
}
