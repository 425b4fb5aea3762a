/// <summary>
/// What a level tells about itself; GameController implements it.
/// </summary>
public interface LevelInfo
{
    string GetAsString();
}
