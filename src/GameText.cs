/// <summary>
/// Holds the game's fixed user-facing strings as compile-time constants: button and menu labels,
/// screen titles, the names of the three game types and a multi-line credits block. VERSION ends
/// with a newline, so any text appended to it starts on the next line.
/// </summary>
public class GameText {
    public const string CREDITS = "CREDITS\n" +
        "Audio: Hydrogen Drum Machine 0.9.7\n" +
        "Font: Fira Mono (www.fontsquirrel.com)";
    public const string EXIT = "Exit Game";
    public const string GAME = "Game";
    public const string GAME_OVER = "GAME OVER";
    public const string LEVEL = "Level";
    public const string NEW = "New";
    public const string OKAY = "OK";
    public const string REPLAY = "REPLAY";
    public const string SETTINGS = "SETTINGS";
    public const string SOUND = "Sound";
    public const string TOP_SCORE = "TOP";
    public const string TWOS = "Normal";
    public const string THREES = "333s";
    public const string FOURS = "4444s";
    public const string VERSION = "VERSION\n";
    public const string WATCH_AD = "Watch Ad";
}
