using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The daily ranking. Each row's replay button starts the replay stored for it.
/// </summary>
public class DailyResultMenuController : MonoBehaviour
{
    // The address of the replay store; a replay's ID is added to it.
    public string replayURL;
    public List<ResultItemController> resultItems = new List<ResultItemController>();

    public void ShowResults(DailyHighscoreTable table)
    {
        List<DailyHighscore> highscores = table.dailyHighscores.OrderBy(h => int.Parse(h.rank)).ToList();
        for (int i = 0; i < Math.Min(resultItems.Count, highscores.Count); i++)
        {
            ResultItemController item = resultItems[i];
            item.rankText.text = highscores[i].rank;
            item.playerText.text = highscores[i].username;
            item.scoreText.text = highscores[i].dailyScore;
            item.chestText.text = highscores[i].dailyChest;
            item.dailyResultMenuController = this;
            item.MoveToLayer(i * 2);
            item.SetupReplayButton(highscores[i].replayID);
        }
    }

    public IEnumerator CoStartReplay(string replayID)
    {
        WWW www = new WWW(replayURL + replayID);
        yield return www;
        ReplayManager.Instance.nextReplayToShow = JsonConvert.DeserializeObject<Replay>(www.text);
        Application.LoadLevel("Game");
    }
}
