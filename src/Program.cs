/// <summary>
/// Main returns only after Game.Instance.Run returns.
/// </summary>
public static class Program
{
    /// <summary>
    /// Gets the Game(Singleton) instance and calls the RunMethodfrom there
    /// entry point where the intatiation future calls to funtion can happen
    /// </summary>

    private static void Main()
    {
        //call SFML run from within here, this doesnt need a game object yet 
        //but can be used to initialize the window etc.. 
        Game.Instance.Run();
    }
}
