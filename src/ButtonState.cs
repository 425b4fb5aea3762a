using UnityEngine;

/// <summary>
/// On every object tagged Button: pressed from touch-down until a touch-up releases it.
/// </summary>
public class ButtonState : MonoBehaviour
{
    public bool m_bPressed = false;

    public void TouchDown()
    {
        m_bPressed = true;
    }

    public void TouchUp()
    {
        m_bPressed = false;
    }
}
