using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the replay that the game scene plays next.
/// </summary>
public class ReplayManager : MonoBehaviour
{
    public static ReplayManager Instance;
    public Replay nextReplayToShow;

    void Awake()
    {
        Instance = this;
    }
}

/// <summary>
/// One recorded run, as stored in JSON.
/// </summary>
public class Replay
{
    public int deckSize;
    public ReplayInventoryData inventoryData;
    public ReplayPlayerPosition playerPosition;
    public List<ReplayTurn> turns;
}

public class ReplayInventoryData
{
    public string equipmentCardsUsedString;
    public List<string> slot;
}

public class ReplayPlayerPosition
{
    public int x, y;
}

public class ReplayTurn
{
    public List<ReplayCardData> cardsDealt;
    public List<ReplayCardData> blackJackDeals;
    public List<ReplayEquipmentInput> equipmentInput;
    public List<ReplayMoveInput> moveInput;
}

public class ReplayEquipmentInput
{
    public int equipmentCardSlot, targetX, targetY;
}

public class ReplayMoveInput
{
    public int x, y;
}

/// <summary>
/// A dealt card and its recorded state. The flags are kept as strings.
/// </summary>
public class ReplayCardData
{
    public string cardType;
    public int value;
    public string isEnemyThatCanLook;
    public string canLook;
    public int amountOfLookingDirs;
    public List<string> currentLookingDirs;
    public int currentLockpickDir;
}
