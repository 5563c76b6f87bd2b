/*
 * Keeps a card's display state as plain fields. The looking and lockpick updates copy from the
 * LookingBehavior or DoorBehavior on the same object, which must be present.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a card shows: its rotation, state icons, looking and lockpick directions and layer.
/// </summary>
public class CardUI : MonoBehaviour
{
    public enum StateIcons
    {
        blindingPowder
    }

    public int currentRotation;
    public List<StateIcons> stateIcons = new List<StateIcons>();
    public List<LookingBehavior.LookingDir> shownLookingDirs = new List<LookingBehavior.LookingDir>();
    public DoorBehavior.LockpickDir shownLockpickDir;
    public int sortingLayer;
    public bool isDragged;

    public void AddStateIcon(StateIcons icon)
    {
        stateIcons.Add(icon);
    }

    public void UpdateCardLookingUI()
    {
        // Copies the list, so later changes to the looking directions show only after another
        // call. On a card without LookingBehavior, GetComponent gives null and this throws.
        shownLookingDirs = new List<LookingBehavior.LookingDir>(GetComponent<LookingBehavior>().currentLookingDirs);
    }

    public void UpdateCardLockpickUI()
    {
        shownLockpickDir = GetComponent<DoorBehavior>().currentLockpickDir;
    }

    public void MoveCardToLayer(int layer)
    {
        sortingLayer = layer;
    }

    public void ToggleDrag(bool drag)
    {
        isDragged = drag;
    }
}
