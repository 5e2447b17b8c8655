// Stand-in for the leaderboard service's entry: a player name and a score.
public class ScoreEntry
{
    public string playerName;
    public int score;

    public ScoreEntry(string playerName, int score)
    {
        this.playerName = playerName;
        this.score = score;
    }

    public override string ToString() { return playerName + " : " + score; }
}
