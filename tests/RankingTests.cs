/*
 * Checks the ranking menu built by Scenes against data/ranking.json.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

public class RankingTests
{
    static DailyResultMenuController ShowRanking()
    {
        DailyResultMenuController menu = Scenes.BuildMenu(Scenes.replays);
        menu.ShowResults(JsonConvert.DeserializeObject<DailyHighscoreTable>(File.ReadAllText(System.AppContext.BaseDirectory + "data/ranking.json")));
        return menu;
    }

    [Fact]
    public void TappingARowPlaysItsReplay()
    {
        ResultItemController row = ShowRanking().resultItems[1];
        row.replayButton.Click();
        Scenes.StepUntil(() => Scenes.game != null && Scenes.game.gameEnd);

        GameController game = Scenes.game;
        Assert.Equal(game.cardPlayer, game.cards[1, 3]);
        // The replay should end with the score the ranking row reports, compared as text.
        Assert.Equal(row.scoreText.text, game.score.ToString());
    }

    [Fact]
    public void RowsAreInRankOrderAndLayeredApart()
    {
        DailyResultMenuController menu = ShowRanking();

        // Ranks are sorted as numbers, so "10" follows "2"; sorted as strings it would come first.
        Assert.Equal(new[] { "1", "2", "10" }, menu.resultItems.Select(row => row.rankText.text));
        for (int i = 1; i < menu.resultItems.Count; i++)
        {
            // ShowResults moves row i to layer i * 2, so each row's background must sort above the
            // row before it.
            Assert.True(menu.resultItems[i].bg.SortingOrder > menu.resultItems[i - 1].rankText.SortingOrder);
        }
    }
}
