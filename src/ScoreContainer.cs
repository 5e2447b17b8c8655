/*
 * ScoreCard pairs a user name with a score kept as a string. ScoreContainer holds a shared array
 * of 12 such cards, which stay null until assigned, and logs each one as 'name : score'.
 */
using UnityEngine;

public class ScoreCard
{
    public string _userName;
    public string _userScore;

    public ScoreCard()
    {

    }

    public void SetScoreCard(string usrName,string usrScore)
    {
        _userName = usrName;
        _userScore = usrScore;
    }
}

public class ScoreContainer
{
    public static ScoreCard[] _scoreList = new ScoreCard[12]; 

    public static void printScore()
    {
        for(int i = 0 ; i < _scoreList.Length ; i++)
        {
            Debug.Log(_scoreList[i]._userName + " : " + _scoreList[i]._userScore);
        }
    }

}
