using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The path the player is shown to walk: it starts at the player's cell and grows a card at a time.
/// </summary>
public class CardSelectionController : MonoBehaviour
{
    [HideInInspector]
    public GameController GC;
    public List<Card> previewCards = new List<Card>();

    void Awake()
    {
        GC = GetComponent<GameController>();
    }

    public IEnumerator CoCheckPreviewForCard(Card card)
    {
        Card end = previewCards.Count > 0 ? previewCards[previewCards.Count - 1] : GC.cardPlayer;
        if (Math.Abs(card.x - end.x) + Math.Abs(card.y - end.y) == 1)
        {
            previewCards.Add(card);
            card.cardState.isHighlighted = true;
        }
        yield break;
    }
}
