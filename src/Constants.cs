public class Constants
{
    public enum Scenes
    {
        Menu,
        Game
    };

    public enum MenuState
    {
        None,
        Levels
    }

}
