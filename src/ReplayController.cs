/*
 * Replays a recorded game from ReplayManager.Instance.nextReplayToShow onto the GameController's
 * board. StartReplay clears the grid, places the player and fills every other slot from the first
 * card list, then starts the equipment phase. CoReplayEquipmentUse plays the current turn's
 * equipment uses one at a time. A BlackJack use waits for isBlackJackDealInProgress to drop, then
 * deals through CoReplayDealCards, which returns to CoReplayEquipmentUse. Every other path ends in
 * CoReplayNextMoves, which previews each recorded move with pause support and then starts scoring.
 * The shared counters turn and deckSize tie these coroutines together.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using UnityEngine;
using PathologicalGames;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Must sit on the same GameObject as a GameController, because Awake fetches it with GetComponent.
/// </summary>
public class ReplayController : MonoBehaviour
{
    [HideInInspector]
    public GameController GC;
    public int turn;
    /// <summary>
    /// Copied from the replay in StartReplay and decremented once per card placed, so the deck
    /// display counts down during the replay.
    /// </summary>
    int deckSize;
    /// <summary>
    /// Set per equipment step. CoReplayDealCards reads it to decide whether to advance turn and
    /// whether to take cards from blackJackDeals or cardsDealt.
    /// </summary>
    bool isBlackJackDeal = false;
    public bool canPause;
    public bool isPaused;
    /// <summary>
    /// Public so the ability flow can clear it. The BlackJack branch of CoReplayEquipmentUse sets
    /// it true and spins until it is set back to false.
    /// </summary>
    public bool isBlackJackDealInProgress = false;

    void Awake()
    {
        GC = GetComponent<GameController>();
    }

    /// <summary>
    /// Copies recorded look and lockpick state onto a freshly created card. The flags arrive as
    /// strings, so bool.Parse accepts only "true" or "false" in any case and throws FormatException
    /// on anything else.
    /// </summary>
    void RestoreCardState(Card nextCard, ReplayCardData cardData)
    {
        if (bool.Parse(cardData.isEnemyThatCanLook))
        {

            //restore can look
            nextCard.cardState.canLook = bool.Parse(cardData.canLook);
            nextCard.cardState.amountOfLookingDirs = cardData.amountOfLookingDirs;
            LookingBehavior lookingBehavior = nextCard.GetComponent<LookingBehavior>();
            //sanity for looking
            lookingBehavior.currentLookingDirs.Clear();
            if (cardData.amountOfLookingDirs > 0)
            {
                // Direction strings other than the four handled names add nothing and are skipped.
                for (int i = 0; i < cardData.currentLookingDirs.Count; i++)
                {
                    switch (cardData.currentLookingDirs[i])
                    {
                        case "up":
                            lookingBehavior.currentLookingDirs.Add(LookingBehavior.LookingDir.up);
                            break;
                        case "down":
                            lookingBehavior.currentLookingDirs.Add(LookingBehavior.LookingDir.down);
                            break;
                        case "left":
                            lookingBehavior.currentLookingDirs.Add(LookingBehavior.LookingDir.left);
                            break;
                        case "right":
                            lookingBehavior.currentLookingDirs.Add(LookingBehavior.LookingDir.right);
                            break;
                    }
                }

            }
            else
            {
                //display blinded icon since looking directions 0
                nextCard.cardUI.AddStateIcon(CardUI.StateIcons.blindingPowder);
            }

            // Runs in both branches, so a blinded card also refreshes with an empty direction
            // list.
            lookingBehavior.UpdateLooking();
            nextCard.cardUI.UpdateCardLookingUI();
        }

        if (nextCard.cardType == Card.CardType.Door)
        {
            // The recorded lockpick direction is stored as a number and cast straight to the enum,
            // so the enum order must match the order used when recording.
            nextCard.GetComponent<DoorBehavior>().currentLockpickDir = (DoorBehavior.LockpickDir)cardData.currentLockpickDir;
            nextCard.cardUI.UpdateCardLockpickUI();
        }
    }

    /// <summary>
    /// Precondition: nextCards holds at least one entry per empty slot, in fill order. Otherwise
    /// nextCards[0] throws ArgumentOutOfRangeException. Entries are removed from the list as they
    /// are used.
    /// </summary>
    public void StartReplay(List<ReplayCardData> nextCards, ReplayPlayerPosition playerData)
    {
        GC.canTap = false;
        canPause = false;
        turn = 0;
        deckSize = ReplayManager.Instance.nextReplayToShow.deckSize;

        //create inventory and align inventory arm
        GC.inventoryController.equipmentCardsUsedString = ReplayManager.Instance.nextReplayToShow.inventoryData.equipmentCardsUsedString;
        GC.inventoryController.AlignArm();
        GC.inventoryController.CreateInventory(ReplayManager.Instance.nextReplayToShow.inventoryData.slot);

        // slotTransforms is read row by row: index = y * width + x. With width 4, slot (1,2) takes
        // index 9.
        int slotIndex = 0;
        for (int y = 0; y < GC.height; y++)
        {
            for (int x = 0; x < GC.width; x++)
            {
                // Marking every cell with GC.empty first is what lets the fill loop below treat
                // all cells except the player's as open.
                GC.cards[x, y] = GC.empty;
                GC.slots[x, y] = GC.slotTransforms[slotIndex];
                slotIndex++;
            }
        }

        GC.uiController.UpdateDeckDisplay(-1);
        GC.gameEnd = false;
        GC.isFirstDeal = false;
        Card card = PoolManager.Pools["Pool"].Spawn("cardPlayer").gameObject.GetComponent<Card>();
        card.transform.parent = GC.CardsAnchor;
        card.transform.localScale = Vector3.one;
        card.transform.localPosition = Vector3.zero;
        GC.cardPlayer = card;
        GC.cards[playerData.x, playerData.y] = GC.cardPlayer;
        GC.cardPlayer.x = playerData.x;
        GC.cardPlayer.y = playerData.y;
        card.Create("Player");
        card.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());
        // Sets the world x and y from the slot, then the next line zeroes the local z, so the card
        // lines up with its slot and stays flat under CardsAnchor.
        card.transform.position = new Vector3(GC.slots[playerData.x, playerData.y].position.x, GC.slots[playerData.x, playerData.y].position.y, 0);
        card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y, 0);
        card.cardPlayerUI.fadeOutSwf = true;
        card.cardPlayerUI.UpdatePlayerUI(0);
        // Fills from the last row and column backwards. On a 3x3 board with the player at (1,1),
        // cards go to (2,2), (1,2), (0,2), (2,1), (0,1), (2,0), and so on, using 8 entries.
        for (int y = GC.height - 1; y >= 0; y--)
        {
            for (int x = GC.width - 1; x >= 0; x--)
            {
                if (GC.cards[x, y] == GC.empty)
                {

                    // The first remaining entry always belongs to the current cell, because each
                    // placed card removes its entry before the loop moves on.
                    int cardValue = nextCards[0].value;
                    string cardType = nextCards[0].cardType;

                    card = null;

                    if (cardType == "Chest")
                    {
                        card = PoolManager.Pools["ChestPool"].Spawn("cardChest").gameObject.GetComponent<Card>();
                    }
                    else
                    {
                        card = PoolManager.Pools["Pool"].Spawn("cardTemplate").gameObject.GetComponent<Card>();
                    }
                    card.transform.parent = GC.CardsAnchor;
                    card.transform.position = new Vector3(GC.slots[x, y].position.x, GC.slots[x, y].position.y, 0);
                    card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y, 0);
                    card.transform.localScale = Vector3.one;
                    // The integer Random.Range excludes its upper bound, so the tilt is one of -3
                    // to 2.
                    card.cardUI.currentRotation = UnityEngine.Random.Range(-3, 3);
                    card.x = x;
                    card.y = y;
                    GC.cards[x, y] = card;
                    card.Create(cardType, cardValue);

                    //restore cardstate
                    RestoreCardState(card, nextCards[0]);

                    //move card up/overlap all others; sort 2 times for speeds sake
                    card.cardUI.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());
                    card.cardUI.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());


                    //light
                    if (card.cardState.canIlluminate && card.cardState.isIlluminated)
                    {
                        // Chosen after Create and RestoreCardState, so the illumination flags
                        // checked here are the restored ones.
                        GC.tableLightController.StartCoroutine(GC.tableLightController.CoToggleLight(x, y, true, 0));
                    }
                    nextCards.RemoveAt(0);
                    //decrement decksize
                    deckSize--;
                    // Unlike the dealing loop, this countdown is not clamped at zero.
                    GC.uiController.UpdateDeckDisplay(deckSize);
                }
            }
        }

    

        // Hides the loading overlay and refreshes card states. The replay's first equipment step
        // then starts with turn still 0.
        LoadManager.Instance.StartCoroutine(LoadManager.Instance.CoHideLoadOverlay(250));
        GC.StartCoroutine(GC.CoUpdateCardStates(false));
        StartCoroutine(CoReplayEquipmentUse());

    }

    /// <summary>
    /// Plays the current turn's recorded moves: a 1 s lead-in, then one card preview every 1.5 s.
    /// Three moves take at least 5.5 s before scoring starts.
    /// </summary>
    public IEnumerator CoReplayNextMoves()
    {
        yield return new WaitForSeconds(1f);
        canPause = true;
        // Copies the list so the loop is unaffected by later edits to the stored turn.
        List<ReplayMoveInput> moves = new List<ReplayMoveInput>(ReplayManager.Instance.nextReplayToShow.turns[turn].moveInput);


        for (int i = 0; i < moves.Count; i++)
        {
            // Pause is checked only before each move, so pausing during a 1.5 s wait takes effect
            // at the next move.
            while (isPaused)
            {
                    yield return null;
            }
            GC.cardSelectionController.StartCoroutine(GC.cardSelectionController.CoCheckPreviewForCard(GC.cards[moves[i].x, moves[i].y]));
            
            yield return new WaitForSeconds(1.5f);
        }


        // Pausing is allowed only while moves are playing. Clearing it before scoring keeps the
        // replay from being paused past its last move.
        canPause = false;
        GC.StartCoroutine(GC.CoScore());
    
    }

    /// <summary>
    /// Plays one equipment use of the current turn, then chains onward. A BlackJack use leads to a
    /// redeal, another use leads to the next equipment entry, and when none are left it goes to the
    /// moves. Each call resets both BlackJack flags first.
    /// </summary>
    public IEnumerator CoReplayEquipmentUse()
    {
        //start with reading which equipment item to use - this will either be blackjack, use on target or no equipment
        isBlackJackDeal = false;
        isBlackJackDealInProgress = false;

        // The copy keeps its original count, while entries are removed from the stored list. The
        // recursive call therefore reads the next entry from the stored list.
        List<ReplayEquipmentInput> equipmentInput = new List<ReplayEquipmentInput>(ReplayManager.Instance.nextReplayToShow.turns[turn].equipmentInput);
        if (equipmentInput.Count > 0)
        {
            // The slot index picks the card out of GC.inventoryCards. Only a BlackJack card
            // switches this step into the redeal path.
            Card equipmentCard = GC.inventoryCards[equipmentInput[0].equipmentCardSlot];

            if (equipmentCard.cardType == Card.CardType.BlackJack)
            {
                isBlackJackDeal = true;
            }

            //BLACKJACK
            if (isBlackJackDeal)
            {
                Card targetCard = GC.cards[equipmentInput[0].targetX, equipmentInput[0].targetY];
                equipmentCard.cardUI.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());
                equipmentCard.cardUI.ToggleDrag(true);
                // Lifts the card to 100 units above the target over 1 s, matching the 1 s wait
                // that follows.
                HOTween.To(equipmentCard.transform, 1f, "position", new Vector3(targetCard.transform.position.x, targetCard.transform.position.y + 100f, targetCard.transform.position.z), false, EaseType.EaseInOutSine, 0);
                yield return new WaitForSeconds(1f);
                // The player card is never highlighted as a target.
                if (targetCard != GC.cardPlayer)
                {
                    targetCard.cardState.isHighlighted = true;
                }
                isBlackJackDealInProgress = true;
                GC.interactionController.abilityController.StartCoroutine(GC.interactionController.abilityController.CoUseAbilityCard(equipmentCard, targetCard));
                
                // Blocks this coroutine, one frame at a time, until the flag set just above is
                // cleared elsewhere.
                while (isBlackJackDealInProgress)
                {
                    yield return null;
                }

                // Removed only after the ability finishes. The CoReplayEquipmentUse call made
                // after the redeal then sees the rest of this turn's equipment.
                ReplayManager.Instance.nextReplayToShow.turns[turn].equipmentInput.RemoveAt(0);
                
                // isBlackJackDeal is still true here, so the redeal stays on the same turn and
                // uses its blackJackDeals list.
                StartCoroutine(CoReplayDealCards());

            }
            //NO BLACKJACK
            else
            {
                Card targetCard = GC.cards[equipmentInput[0].targetX, equipmentInput[0].targetY];

                // Removed before animating. The recursive call below must read the next entry, not
                // this one.
                ReplayManager.Instance.nextReplayToShow.turns[turn].equipmentInput.RemoveAt(0);

                equipmentCard.cardUI.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());
                equipmentCard.cardUI.ToggleDrag(true);
                HOTween.To(equipmentCard.transform, 1f, "position", new Vector3(targetCard.transform.position.x, targetCard.transform.position.y + 100f, targetCard.transform.position.z), false, EaseType.EaseInOutSine, 0);
                yield return new WaitForSeconds(1.5f);
                if (targetCard != GC.cardPlayer)
                {
                    targetCard.cardState.isHighlighted = true;
                }
                GC.interactionController.abilityController.StartCoroutine(GC.interactionController.abilityController.CoUseAbilityCard(equipmentCard, targetCard));
                yield return new WaitForSeconds(1.5f);
                // Checked on the copy, which still counts the entry just removed. A count of 2
                // means one more use remains for this turn.
                if (equipmentInput.Count > 1)
                {
                    yield return new WaitForSeconds(1.5f);
                    StartCoroutine(CoReplayEquipmentUse());
                }
                else
                {
                    StartCoroutine(CoReplayNextMoves());
                }
            }
        }
        else
        {
            StartCoroutine(CoReplayNextMoves());
        }
    }

    /// <summary>
    /// Deals new cards into every empty cell. It creates them all first in grid order, then
    /// animates them in the same order, and hands control back to CoReplayEquipmentUse.
    /// </summary>
    public IEnumerator CoReplayDealCards()
    {

            // A normal deal moves on to the next recorded turn. A BlackJack redeal stays on the
            // current turn.
            if (!isBlackJackDeal)
            {
                turn++;
            }

            List<ReplayCardData> nextCards = new List<ReplayCardData>();

            //use blackjack deal
            if (isBlackJackDeal)
            {
                // The copy is taken before the first stored deal is removed, so the cards used
                // here come from the list as it was on entry.
                nextCards = new List<ReplayCardData>(ReplayManager.Instance.nextReplayToShow.turns[turn].blackJackDeals);
                print(ReplayManager.Instance.nextReplayToShow.turns[turn].blackJackDeals.Count);
                ReplayManager.Instance.nextReplayToShow.turns[turn].blackJackDeals.RemoveAt(0);
            }
            else
            {
                nextCards = new List<ReplayCardData>(ReplayManager.Instance.nextReplayToShow.turns[turn].cardsDealt);
            }

            List<Card> cardsToDeal = new List<Card>();

            // The same backwards row and column order as StartReplay. The recorded card order must
            // follow it.
            for (int y = GC.height - 1; y >= 0; y--)
            {
                for (int x = GC.width - 1; x >= 0; x--)
                {
                    if (GC.cards[x, y] == GC.empty)
                    {
                        // Each entry is removed after its card is made, so index 0 is always the
                        // entry for this cell.
                        int cardValue = nextCards[0].value;
                        string cardType = nextCards[0].cardType;

                        Card card = null;

                        if (cardType == "Chest")
                        {
                            card = PoolManager.Pools["ChestPool"].Spawn("cardChest").gameObject.GetComponent<Card>();
                        }
                        else
                        {
                            card = PoolManager.Pools["Pool"].Spawn("cardTemplate").gameObject.GetComponent<Card>();
                        }

                        card.transform.parent = GC.CardsAnchor;
                        //move card to top of the card board to hide that it was spawned in the middle of the screen
                        card.transform.localPosition = new Vector3(0, 500f, 0);
                        card.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                        card.x = x;
                        card.y = y;
                        GC.cards[x, y] = card;
                        card.cardUI.ToggleDrag(true);
                        card.Create(cardType, cardValue);


                        //restore cardstate
                        RestoreCardState(card, nextCards[0]);

                        cardsToDeal.Add(card);

                        nextCards.RemoveAt(0);
                     
                     
                    }
                }
            }

            // The second pass animates only the cards made above. Contains skips cards that were
            // already on the board.
            for (int y = GC.height - 1; y >= 0; y--)
            {
                for (int x = GC.width - 1; x >= 0; x--)
                {
                    if (cardsToDeal.Contains(GC.cards[x, y]))
                    {

                        Card nextCard = GC.cards[x, y];

                        //move card up/overlap all others; sort 2 times for speeds sake
                        nextCard.cardUI.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());
                        nextCard.cardUI.MoveCardToLayer(GC.layerManager.GetNextHighestSortLayer());

                        //tween towards slot
                        nextCard.cardUI.ToggleDrag(false);

                        // Position and scale tweens last 0.35 s, but the next card starts after
                        // 0.22 s, so neighbouring cards arrive overlapping.
                        HOTween.To(nextCard.transform, 0.35f, "position", GC.slots[x, y].position, false, EaseType.EaseOutSine, 0);
                        HOTween.To(nextCard.transform, 0.35f, "localScale", Vector3.one, false, EaseType.EaseOutSine, 0);
                        //rotation
                        int rotation = UnityEngine.Random.Range(-3, 3);
                        HOTween.To(nextCard.transform, 0.3f, "localRotation", new Vector3(0, 0, rotation), false, EaseType.EaseOutSine, 0);
                        // Stored so the card UI knows the tilt that the tween above ends on.
                        nextCard.cardUI.currentRotation = rotation;

                        //decrement decksize
                        deckSize--;
                        // The display never shows a negative deck, even if the record deals more
                        // cards than the deck held.
                        if (deckSize < 0)
                        {
                            deckSize = 0;
                        }
                        GC.uiController.UpdateDeckDisplay(deckSize);
                        
                        AudioController.Play("cardSelection");
                        StartCoroutine(CardUIUtility.CoDealCard(nextCard, false));


                        // Dealing an exit card changes the theme, except in tutorial mode.
                        if (nextCard.cardType == Card.CardType.Exit && ObscuredPrefs.GetString("gameMode") != "tutorial")
                        {
                            AudioController.Play("swoosh");
                            StartCoroutine(GC.CoChangeTheme());
                        }


                        //wait before drawing the next card
                        yield return new WaitForSeconds(0.22f);

                        //light
                        if (nextCard.cardState.canIlluminate && nextCard.cardState.isIlluminated)
                        {
                            // The light is toggled only after the 0.22 s wait, once the card has
                            // had time to move towards its slot.
                            StartCoroutine(GC.tableLightController.CoToggleLight(x, y, true, 0));
                        }

                    }
                }
            }


            // Lets the last tweens settle before the board refreshes, then waits 1 s more before
            // the next equipment step.
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(GC.CoUpdateCardStates(false));
            yield return new WaitForSeconds(1f);

            StartCoroutine(CoReplayEquipmentUse());
        

    }
}
