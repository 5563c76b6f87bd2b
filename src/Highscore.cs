/*
 * Plain data holders for highscore records with no behaviour of their own: HighscoreTable nests
 * Highscores, which holds a list of Score entries, and DailyHighscoreTable holds a list of
 * DailyHighscore rows.
 */
using System.Collections.Generic;

public class ContractHighscoreBackup
{
    public int userid { get; set; }
    public string username { get; set; }
    public int score { get; set; }
    public int chest { get; set; }
    public int thiefID { get; set; }
    public string date { get; set; }
    public string replay { get; set; }
    public string equipmentCards { get; set; }
}

public class Score
{
    public int score { get; set; }
    public int chest { get; set; }
    public string equipmentCardsUsed { get; set; }

    /// <summary>
    /// Stores the score, chest count and equipment string in that order, with no checks on any of
    /// them.
    /// </summary>
    public Score(int s, int c, string eq)
    {
        score = s;
        chest = c;
        equipmentCardsUsed = eq;
    }
}

public class Highscores
{
    public List<Score> scores { get; set; }

}
public class HighscoreTable {
    public Highscores highscores { get; set; }
}

public class DailyHighscore
{
    public string userID { get; set; }
    public string username { get; set; }
    /// <summary>
    /// Score, chest, rank and the ids are all kept as strings here, so any numeric comparison or
    /// sort needs them parsed first.
    /// </summary>
    public string dailyScore { get; set; }
    public string dailyChest { get; set; }
    public string rank { get; set; }
    public string replayID { get; set; }
}

public class DailyHighscoreTable
{
    public List<DailyHighscore> dailyHighscores { get; set; }
}
