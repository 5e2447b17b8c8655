/*
 * Holds the logged-in user's id, name and permission flags, and keeps the best score in
 * PlayerPrefs under the localTopScore key. GameEndUIControl invokes CreateUser and PostScore
 * through delegates that Gameplay assigns in Awake. CreateUser stores the id in Consts._userID,
 * which PostScore later sends.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using System.Security.Cryptography;

public static class FBUser
{
    const string LOCAL_TOP_SCORE = "localTopScore";

    public static string _fbUserID;
    public static string _fbUserName;
    public static bool _hasWritePermission = false;
    public static bool _hasReadPermission = false;

    static int fbUserHighScore;

    public static int _fbUserHighScore
    {
        get
        {
            // Reading creates the key with 0 when it is missing, so the first read on a fresh
            // install returns 0.
            if (PlayerPrefs.HasKey(LOCAL_TOP_SCORE))
            {
                return PlayerPrefs.GetInt(LOCAL_TOP_SCORE);
            }
            else
            {
                PlayerPrefs.SetInt(LOCAL_TOP_SCORE, 0);
                return 0;
            }
        }
        set
        {
            // The stored value only rises: with 50 stored, assigning 30 leaves 50 and assigning 80
            // stores 80. A missing key counts as 0.
            int localHighestScore = 0;

            if (PlayerPrefs.HasKey(LOCAL_TOP_SCORE))
            {
                localHighestScore = PlayerPrefs.GetInt(LOCAL_TOP_SCORE);
            }

            PlayerPrefs.SetInt(LOCAL_TOP_SCORE, (value > localHighestScore) ? value : localHighestScore);
        }
    }

    /// <summary>
    /// GameEndUIControl._createUser: logs in and saves the user, so later posts go straight through.
    /// </summary>
    public static void CreateUser()
    {
        _fbUserName = Consts._userName;
        _fbUserID = FB.LogIn(_fbUserName, out _hasReadPermission, out _hasWritePermission);
        Consts._userID = _fbUserID;
        Consts._isPostingScoreFirstTime = false;
        // Storing 1 under postingFirstTime makes GameEndUIControl.LoadPlayerPrefs read
        // _isPostingScoreFirstTime as false on a later load.
        PlayerPrefs.SetString("userID", _fbUserID);
        PlayerPrefs.SetInt("postingFirstTime", 1);
    }

    /// <summary>
    /// GameEndUIControl._postScore: keeps the high score and posts it.
    /// </summary>
    public static void PostScore()
    {
        // Goes through the max-keeping setter, so a lower Consts._highScore cannot replace a
        // higher stored score; the value read back afterwards is the one that gets posted.
        _fbUserHighScore = Consts._highScore;
        FB.PostScore(Consts._userID, _fbUserHighScore);
    }
}
