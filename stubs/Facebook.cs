// Stand-in for the Facebook sign-in service: signs a person in on this machine and records the
// scores posted for each user.
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
    public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
    static int users;

    /// <summary>Gives the new user's id, with read and write permission.</summary>
    public static string LogIn(string userName, out bool canRead, out bool canWrite)
    {
        string userID = (100000 + ++users).ToString();
        canRead = canWrite = true;
        Debug.Log("[facebook] " + userName + " logged in as " + userID);
        return userID;
    }

    public static void PostScore(string userID, int score)
    {
        scores[userID] = score;
        Debug.Log("[facebook] posted " + score + " for " + userID);
    }
}
