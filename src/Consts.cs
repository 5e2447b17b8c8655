/// <summary>
/// The player state shared by the screens. MainMenuControl loads it from PlayerPrefs each time the
/// menu is shown.
/// </summary>
public static class Consts
{
    public static bool _onPlayScreen;
    public static bool _watchAd;
    public static bool _isPlayingFirstTime;
    public static bool _isPostingScoreFirstTime;
    public static bool _setUserName;
    public static int _highScore;
    public static string _userName = string.Empty;
    public static string _userID = string.Empty;
}
