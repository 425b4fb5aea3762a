// Stand-in for the phone's share sheet, the store's rating page and the analytics session: each
// call only logs what it was asked.
using UnityEngine;

public static class Utilities
{
    public static void Share(string text)
    {
        Debug.Log("Share: " + text);
    }

    public static void GotoRating()
    {
        Debug.Log("Rating page asked for");
    }

    public static void EndSessionLog()
    {
        Debug.Log("Session log ended");
    }
}
