/// <summary>
/// Enums naming the scenes and the states of the menu screen.
/// </summary>
public class Constants
{
    public enum Scenes
    {
        Menu,
        Game,
        Story
    };

    public enum MenuState
    {
        None,
        Levels
    }

}
