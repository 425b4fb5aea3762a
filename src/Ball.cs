/*
 * Tracks a ball's point value and tints its sprite as the value grows. The game controller adds
 * the current value to the score and then calls IncreaseValue each time the ball enters a cup.
 */
using UnityEngine;

public class Ball : MonoBehaviour 
{

    /// <summary>
    /// Starts at 1, so the first cup entry scores 1 and raises the value to 2.
    /// </summary>
    public int m_value = 1;

    public void IncreaseValue()
    {
        m_value++;
        // Only values 2 to 6 change the tint: 2 red, 3 green, 4 blue, 5 cyan, 6 yellow. Any other
        // value keeps the last color.
        switch (m_value)
        {
            case 1:
                break;
            case 2:
                GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.0f, 0.0f);
                break;
            case 3:
                GetComponent<SpriteRenderer>().color = new Color(0.0f, 1.0f, 0.0f);
                break;
            case 4:
                GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 1.0f);
                break;
            case 5:
                GetComponent<SpriteRenderer>().color = new Color(0.0f, 1.0f, 1.0f);
                break;
            case 6:
                GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 0.0f);
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
        }
    }
}
