/*
 * Keeps the board as cards[x, y] and links the sibling controllers on the same object. Start runs
 * on the first frame after Scenes has filled the anchors and references. CoScore takes the
 * previewed path, then either ends the run or has ReplayController deal again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board of the game scene and the controllers around it. Start plays the replay that
/// ReplayManager holds.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Read in Awake here and also by TableLightController and Scenes. Changing them after Awake
    /// leaves the arrays at their old size.
    /// </summary>
    public int width = 4;
    public int height = 4;
    public Card[,] cards;
    /// <summary>
    /// Starts with null entries. CoScore reads slots[x, y], so a cell's slot must be filled before
    /// the player moves there.
    /// </summary>
    public Transform[,] slots;
    public List<Transform> slotTransforms = new List<Transform>();
    public Transform CardsAnchor;
    public Card empty;
    public Card cardPlayer;
    public List<Card> inventoryCards = new List<Card>();
    public bool canTap, gameEnd, isFirstDeal;
    public int score, chest, theme;
    public ReplayController replayController;
    public InventoryController inventoryController;
    public UIController uiController;
    public LayerManager layerManager;
    public TableLightController tableLightController;
    public CardSelectionController cardSelectionController;
    public InteractionController interactionController;

    void Awake()
    {
        cards = new Card[width, height];
        slots = new Transform[width, height];
        replayController = GetComponent<ReplayController>();
        inventoryController = GetComponent<InventoryController>();
        uiController = GetComponent<UIController>();
        layerManager = GetComponent<LayerManager>();
        tableLightController = GetComponent<TableLightController>();
        cardSelectionController = GetComponent<CardSelectionController>();
        interactionController = GetComponent<InteractionController>();
    }

    void Start()
    {
        Replay replay = ReplayManager.Instance.nextReplayToShow;
        if (replay != null)
        {
            // Throws if the replay has no turns. With no replay held, Start does nothing and the
            // board stays unfilled.
            replayController.StartReplay(replay.turns[0].cardsDealt, replay.playerPosition);
        }
    }

    public IEnumerator CoUpdateCardStates(bool animate)
    {
        // foreach visits every cell of the 2D array, so each cell must hold a card, with the empty
        // card in free cells; a null cell throws.
        foreach (Card card in cards)
        {
            card.cardState.isHighlighted = false;
        }
        yield break;
    }

    /// <summary>
    /// The player walks the previewed cards in order and takes each one. The run ends on an Exit
    /// or when no recorded turn follows; else the next turn's cards are dealt.
    /// </summary>
    public IEnumerator CoScore()
    {
        bool exitReached = false;
        foreach (Card card in cardSelectionController.previewCards)
        {
            yield return new WaitForSeconds(0.3f);
            // The old cell is emptied before the new cell takes the player, so the player is never
            // on the board twice.
            cards[cardPlayer.x, cardPlayer.y] = empty;
            cards[card.x, card.y] = cardPlayer;
            cardPlayer.x = card.x;
            cardPlayer.y = card.y;
            cardPlayer.transform.position = slots[card.x, card.y].position;
            card.gameObject.SetActive(false);
            score += card.value;
            if (card.cardType == Card.CardType.Chest)
            {
                chest++;
            }
            cardPlayer.cardPlayerUI.UpdatePlayerUI(score);
            if (card.cardType == Card.CardType.Exit)
            {
                exitReached = true;
                break;
            }
        }
        cardSelectionController.previewCards.Clear();
        yield return new WaitForSeconds(0.5f);

        // With 3 recorded turns, turn 2 gives 3 >= 3 and ends the run, while turn 1 goes on to a
        // new deal.
        if (exitReached || replayController.turn + 1 >= ReplayManager.Instance.nextReplayToShow.turns.Count)
        {
            gameEnd = true;
        }
        else
        {
            replayController.StartCoroutine(replayController.CoReplayDealCards());
        }
    }

    public IEnumerator CoChangeTheme()
    {
        theme++;
        yield break;
    }
}
