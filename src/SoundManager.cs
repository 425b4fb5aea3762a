/// <summary>
/// The player's stored sound setting, on unless it was turned off.
/// </summary>
public class SoundManager
{
    public static bool IsSoundEnabled()
    {
        return PreviewLabs.PlayerPrefs.GetBool("SoundEnabled", true);
    }
}
