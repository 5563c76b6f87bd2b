/*
 * Lays out equipment cards on an arm hung under the cards anchor.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The equipment cards on the inventory arm, one a slot.
/// </summary>
public class InventoryController : MonoBehaviour
{
    [HideInInspector]
    public GameController GC;
    public string equipmentCardsUsedString;
    public Transform arm;

    void Awake()
    {
        GC = GetComponent<GameController>();
    }

    public void AlignArm()
    {
        // Needs CardsAnchor set first, as Scenes does before Start.
        arm.parent = GC.CardsAnchor;
        arm.localPosition = new Vector3(0, -800f, 0);
    }

    public void CreateInventory(List<string> slot)
    {
        GC.inventoryCards.Clear();
        for (int i = 0; i < slot.Count; i++)
        {
            // Each name spawns a fresh cardTemplate card, so ["BlackJack", "BlindingPowder"] gives
            // two cards at x 0 and 130 along the arm. Create throws on a name not in CardType.
            Card card = PoolManager.Pools["Pool"].Spawn("cardTemplate").gameObject.GetComponent<Card>();
            card.transform.parent = arm;
            card.transform.localPosition = new Vector3(i * 130f, 0, 0);
            card.Create(slot[i]);
            GC.inventoryCards.Add(card);
        }
    }
}
