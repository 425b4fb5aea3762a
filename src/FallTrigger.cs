/*
 * Reports each ball that enters this trigger area to the game controller, which drops the ball and
 * checks for game over.
 */
using UnityEngine;

public class FallTrigger : MonoBehaviour 
{

    private GameController m_gameController;

    // Use this for initialization
    private void Start()
    {
        m_gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Ball")
        {
            m_gameController.BallDead(other.gameObject);
        }
    }
}
