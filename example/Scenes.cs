/*
 * Builds both scenes in code. BuildMenu registers BuildGame as the "Game" level, so loading that
 * level builds the card pools, the game object and the scene references its controllers read. Each
 * GameObject constructor runs Awake at once, while Start waits for the next Engine.Step, so fields
 * set right after construction are in place by the time Start runs.
 */
using System;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The engine's part: builds the scenes' objects as the editor set them up, and steps frames.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The trailing slash lets a replay ID be appended as a file name.
    /// </summary>
    public static readonly string replays = new Uri(AppContext.BaseDirectory + "data/replays/").AbsoluteUri;
    public static GameController game;

    static T Make<T>(string name)
    {
        return new GameObject(name, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The menu scene, the first one loaded: it starts the engine afresh.
    /// </summary>
    public static DailyResultMenuController BuildMenu(string replayURL)
    {
        // Drops routines and pending Start calls from an earlier run, and restarts at frame 0.
        Engine.Reset();
        game = null;
        Application.levels["Game"] = BuildGame;
        Make<ReplayManager>("ReplayManager");
        Make<LoadManager>("LoadManager");
        DailyResultMenuController menu = Make<DailyResultMenuController>("DailyResultMenu");
        menu.replayURL = replayURL;
        for (int i = 0; i < 3; i++)
        {
            ResultItemController row = Make<ResultItemController>("ResultItem");
            row.rankText = Make<tk2dTextMesh>("rank");
            row.playerText = Make<tk2dTextMesh>("player");
            row.scoreText = Make<tk2dTextMesh>("score");
            row.chestText = Make<tk2dTextMesh>("chest");
            row.treasureIcon = Make<tk2dSprite>("treasureIcon");
            row.chestIcon = Make<tk2dSprite>("chestIcon");
            row.bg = Make<tk2dSlicedSprite>("bg");
            row.replayButton = Make<tk2dUIItem>("replayButton");
            menu.resultItems.Add(row);
        }
        return menu;
    }

    static void BuildGame()
    {
        SpawnPool pool = new SpawnPool(), chestPool = new SpawnPool();
        pool.prefabs["cardPlayer"] = () => new GameObject("cardPlayer", typeof(Card), typeof(CardUI), typeof(CardPlayerUI)).transform;
        pool.prefabs["cardTemplate"] = () => new GameObject("cardTemplate", typeof(Card), typeof(CardUI), typeof(LookingBehavior), typeof(DoorBehavior)).transform;
        chestPool.prefabs["cardChest"] = () => new GameObject("cardChest", typeof(Card), typeof(CardUI)).transform;
        PoolManager.Pools["Pool"] = pool;
        PoolManager.Pools["ChestPool"] = chestPool;

        // All components are added before any Awake runs, so GameController.Awake can find its
        // siblings. TableLightController's Awake reads width and height, which are still the field
        // defaults of 4.
        game = new GameObject("Game", typeof(GameController), typeof(ReplayController), typeof(InventoryController), typeof(UIController), typeof(LayerManager),
            typeof(TableLightController), typeof(CardSelectionController), typeof(InteractionController), typeof(AbilityController)).GetComponent<GameController>();
        game.CardsAnchor = new GameObject("CardsAnchor").transform;
        for (int i = 0; i < game.width * game.height; i++)
        {
            Transform slot = new GameObject("slot").transform;
            slot.parent = game.CardsAnchor;
            // Lays the slots out in rows of width cells: i = 5 gives column 1, row 1, at (130,
            // -180).
            slot.localPosition = new Vector3(i % game.width * 130f, -(i / game.width) * 180f, 0);
            game.slotTransforms.Add(slot);
        }
        // A bare Card with no CardUI, shared as the marker of every empty cell and compared by
        // reference.
        game.empty = Make<Card>("empty");
        game.inventoryController.arm = new GameObject("arm").transform;
        game.uiController.deckText = Make<tk2dTextMesh>("deckText");
    }

    /// <summary>
    /// Steps frames of a sixtieth of a second until done, for ten simulated minutes at most.
    /// </summary>
    public static void StepUntil(Func<bool> done)
    {
        // done is checked before each frame, so a condition that is already true steps nothing. At
        // the limit it returns without telling the caller.
        for (int frame = 0; frame < 36000 && !done(); frame++)
        {
            Engine.Step(1 / 60f);
        }
    }
}
