using UnityEngine;

/// <summary>
/// The menu screen's controller (tag MenuController); a help overlay shown over the menu resumes it.
/// </summary>
public class MenuController : MonoBehaviour
{
    private bool m_bPause = false;

    public void ContinueFromPausedState()
    {
        m_bPause = false;
    }
}
