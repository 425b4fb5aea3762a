/*
 * Holds the cup's target waypoint index for the controller's movement loop and passes ball physics
 * switches to its entry trigger.
 */
using UnityEngine;

public class Cup : MonoBehaviour 
{

    public int m_pointIndex;
    public CupEnterTrigger m_enterTrigger;

    public void SetBallsDynamic()
    {
        m_enterTrigger.SetBallsDynamic();
    }

    public void SetBallsKinematic()
    {
        m_enterTrigger.SetBallsKinematic();
    }
}
