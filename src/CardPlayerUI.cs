/*
 * Holds the points shown on the player card; CoScore passes it the running score.
 */
using UnityEngine;

public class CardPlayerUI : MonoBehaviour
{
    public bool fadeOutSwf;
    public int points;

    public void UpdatePlayerUI(int points)
    {
        this.points = points;
    }
}
