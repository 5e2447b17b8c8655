// Stand-in for the Etcetera phone plug-in: prints what the phone would show.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void initTTS() { Debug.Log("[phone] text to speech ready"); }

    public static void showSMSComposer(string body) { Debug.Log("[phone] SMS composer: " + body); }

    public static void showEmailComposer(string subject, string body) { Debug.Log("[phone] e-mail composer: " + subject + " / " + body); }
}
