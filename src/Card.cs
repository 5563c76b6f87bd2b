/*
 * A card's type, value and grid cell, its state, and links to its display components.
 */
using System;
using UnityEngine;

public class Card : MonoBehaviour
{
    public enum CardType
    {
        Player,
        Treasure,
        Guard,
        Chest,
        Door,
        Torch,
        Exit,
        BlackJack,
        BlindingPowder
    }

    public CardType cardType;
    public int value;
    public int x, y;
    public CardState cardState = new CardState();
    public CardUI cardUI;
    public CardPlayerUI cardPlayerUI;

    void Awake()
    {
        // Null when the object lacks the component, as for the board's empty card, or for a
        // cardTemplate card, which has no CardPlayerUI.
        cardUI = GetComponent<CardUI>();
        cardPlayerUI = GetComponent<CardPlayerUI>();
    }

    /// <summary>
    /// Sets the card up as the named type with a fresh state. A Torch is dealt lit.
    /// </summary>
    public void Create(string type, int value = 0)
    {
        // Throws on a name not in CardType. A numeric string such as "3" also parses, giving
        // Chest.
        cardType = (CardType)Enum.Parse(typeof(CardType), type);
        this.value = value;
        cardState = new CardState();
        cardState.canIlluminate = cardState.isIlluminated = cardType == CardType.Torch;
    }

    public void MoveCardToLayer(int layer)
    {
        cardUI.MoveCardToLayer(layer);
    }
}
