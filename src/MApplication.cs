using UnityEngine;

/// <summary>
/// Класс содержащий статические свойства приложения.
/// </summary>
public class MApplication
{
    private static MApplication _instance;

    /// <summary>
    /// Текущий уровень.
    /// </summary>
    public static int CurrentLevel { get; set; }
    /// <summary>
    /// Текущее состояние меню.
    /// </summary>
    public static Constants.MenuState MenuState { get; set; }

    /// <summary>
    /// Runs on the first access to MApplication. Until then, CurrentLevel isn't set to 1 and the
    /// screen sleep timeout isn't changed.
    /// </summary>
    static MApplication()
    {
        CurrentLevel = 1;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        Debug.Log("MApplication initialization performed.");
    }

    private MApplication() { }

    /// <summary>
    /// Инстанция класса MApplication.
    /// </summary>
    public static MApplication instance
    {
        get 
        {
            // Created lazily on first access. It holds no state of its own, because all members
            // are static.
            if (_instance == null)
                _instance = new MApplication();
            return MApplication._instance;
        }
    }
}
