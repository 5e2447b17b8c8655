/// <summary>
/// Builds one message, such as "My high score is 42. Can you beat it?", and hands it to the SMS or
/// e-mail composer.
/// </summary>
public static class ShareAndroid
{
    public static void ShowSmsComposer(int highScore)
    {
        EtceteraAndroid.showSMSComposer(Message(highScore));
    }

    public static void ShowEmail(int highScore)
    {
        EtceteraAndroid.showEmailComposer("My high score", Message(highScore));
    }

    static string Message(int highScore)
    {
        return "My high score is " + highScore + ". Can you beat it?";
    }
}
