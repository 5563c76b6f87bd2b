/*
 * Plays the 1001 replay from disk through the game scene and checks the board, score and card
 * states that result. Each test rebuilds the menu scene, which resets the static engine. The
 * constructor resets the shared gameMode pref, so no test sees another's state.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// The engine stand-in is one static loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ReplayTests
{
    GameController game;

    public ReplayTests()
    {
        // ObscuredPrefs is static, so the tutorial test's value would otherwise leak into later
        // tests.
        ObscuredPrefs.SetString("gameMode", "");
    }

    static Replay Load(string replayID)
    {
        return JsonConvert.DeserializeObject<Replay>(File.ReadAllText(new Uri(Scenes.replays + replayID).LocalPath));
    }

    // Loads the game scene with the replay, as the ranking does, and steps until the board is built.
    void Play(Replay replay)
    {
        // Rebuilds the menu so the engine is reset, and ReplayManager.Instance and the "Game"
        // level exist before the load.
        Scenes.BuildMenu(Scenes.replays);
        ReplayManager.Instance.nextReplayToShow = replay;
        Application.LoadLevel("Game");
        game = Scenes.game;
        // LoadLevel builds the scene at once, but Start waits for a step, and cardPlayer stays
        // null until the first deal sets it.
        Scenes.StepUntil(() => game.cardPlayer != null);
    }

    string Board()
    {
        string board = "";
        foreach (Card card in game.cards)
        {
            // Empty cells show as "." and other cells as type and value run together, such as
            // "Treasure2".
            board += card == game.empty ? ". " : card.cardType + "" + card.value + " ";
        }
        return board.Trim();
    }

    [Fact]
    public void ReplayRunsToTheExit()
    {
        Play(Load("1001"));
        Scenes.StepUntil(() => game.gameEnd);

        // Column by column: cards[x, y] for x = 0, then y within it.
        Assert.Equal("Treasure2 Treasure1 Treasure3 Treasure2 Treasure3 Door1 Player0 Treasure3 Guard2 Torch1 . Chest0 Treasure2 Treasure4 Treasure1 Treasure4", Board());
        Assert.Equal(13, game.score);
        Assert.Equal(1, game.chest);
        Assert.Equal(13, game.cardPlayer.cardPlayerUI.points);
        Assert.Equal("0", game.uiController.deckText.text);
        Assert.Equal(1, game.theme);
        Card blinded = game.cards[2, 0];
        Assert.Equal(0, blinded.cardState.amountOfLookingDirs);
        Assert.Contains(CardUI.StateIcons.blindingPowder, blinded.cardUI.stateIcons);
    }

    [Fact]
    public void CardStatesAreRestored()
    {
        Replay replay = Load("1001");
        // An unknown direction name and an inflated count are written into one dealt card. The
        // guard must still end with only down and left and a count of 2.
        replay.turns[0].cardsDealt[13].currentLookingDirs.Add("sideways");
        replay.turns[0].cardsDealt[13].amountOfLookingDirs = 3;
        Play(replay);
        // One more tenth of a second lets routines waiting on short delays finish.
        Engine.Step(0.1f);

        Card guard = game.cards[2, 0];
        Assert.Equal(new[] { LookingBehavior.LookingDir.down, LookingBehavior.LookingDir.left }, guard.GetComponent<LookingBehavior>().currentLookingDirs);
        Assert.Equal(2, guard.cardState.amountOfLookingDirs);
        Assert.True(guard.cardState.canLook);
        Assert.Empty(guard.cardUI.stateIcons);
        Assert.Contains(CardUI.StateIcons.blindingPowder, game.cards[1, 2].cardUI.stateIcons);
        Assert.Equal(DoorBehavior.LockpickDir.left, game.cards[1, 1].cardUI.shownLockpickDir);
        Assert.True(game.tableLightController.lights[2, 1]);
        Assert.False(game.tableLightController.lights[3, 1]);
    }

    [Fact]
    public void BlackJackDealRefillsTheKnockedOutCellInTheSameTurn()
    {
        Replay replay = Load("1001");
        replay.deckSize = 15;
        Play(replay);
        Card guard = game.cards[1, 2];
        Assert.Equal("0", game.uiController.deckText.text);
        // Waits for the cell to be refilled, not just cleared, because AbilityController first
        // sets it to the empty card.
        Scenes.StepUntil(() => game.cards[1, 2] != guard && game.cards[1, 2] != game.empty);

        Assert.False(guard.gameObject.activeSelf);
        Assert.Equal(Card.CardType.Treasure, game.cards[1, 2].cardType);
        Assert.Equal(6, game.cards[1, 2].value);
        Assert.Equal(0, game.replayController.turn);
        Assert.Equal("0", game.uiController.deckText.text);
    }

    [Fact]
    public void ExitDealtInTutorialModeKeepsTheTheme()
    {
        // Set after the constructor's reset, so it holds for this test only.
        ObscuredPrefs.SetString("gameMode", "tutorial");
        Play(Load("1001"));
        Scenes.StepUntil(() => game.gameEnd);

        Assert.Equal(game.cardPlayer, game.cards[1, 2]);
        Assert.Equal(0, game.theme);
    }
}
