/*
 * Hands out sort layers that rise by one per call, starting at 1.
 */
using UnityEngine;

public class LayerManager : MonoBehaviour
{
    int highestSortLayer;

    public int GetNextHighestSortLayer()
    {
        highestSortLayer++;
        return highestSortLayer;
    }
}
