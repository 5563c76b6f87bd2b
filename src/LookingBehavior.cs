/*
 * The directions a card looks in. UpdateLooking copies their count into the Card's state, which
 * otherwise keeps the old number.
 */
using System.Collections.Generic;
using UnityEngine;

public class LookingBehavior : MonoBehaviour
{
    public enum LookingDir
    {
        up,
        down,
        left,
        right
    }

    public List<LookingDir> currentLookingDirs = new List<LookingDir>();

    public void UpdateLooking()
    {
        GetComponent<Card>().cardState.amountOfLookingDirs = currentLookingDirs.Count;
    }
}
