/*
 * Drives the menu and game scenes from the console with nothing drawn. The rows are printed from
 * their text meshes after ShowResults fills them. The final board is read straight from
 * GameController.cards once stepping stops.
 */
using System;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Shows the daily ranking, taps the top row's replay button and plays that replay to its end.
/// </summary>
public static class Program
{
    public static void Main()
    {
        DailyResultMenuController menu = Scenes.BuildMenu(Scenes.replays);
        menu.ShowResults(JsonConvert.DeserializeObject<DailyHighscoreTable>(File.ReadAllText(AppContext.BaseDirectory + "data/ranking.json")));
        Console.WriteLine("rank  player      score  chests");
        foreach (ResultItemController row in menu.resultItems)
        {
            Console.WriteLine($"{row.rankText.text,4}  {row.playerText.text,-10} {row.scoreText.text,6}  {row.chestText.text,6}");
        }

        menu.resultItems[0].replayButton.Click();
        // Scenes.game is null until the Game scene is built on a later frame, so it is tested
        // first. After 36000 frames StepUntil returns even if gameEnd never came.
        Scenes.StepUntil(() => Scenes.game != null && Scenes.game.gameEnd);

        GameController game = Scenes.game;
        Console.WriteLine();
        for (int y = 0; y < game.height; y++)
        {
            string line = "";
            for (int x = 0; x < game.width; x++)
            {
                Card card = game.cards[x, y];
                line += (card == game.empty ? "." : card.cardType + " " + card.value).PadRight(12);
            }
            Console.WriteLine(line);
        }
        Console.WriteLine($"score {game.score}, chests {game.chest}, deck {game.uiController.deckText.text}");
    }
}
