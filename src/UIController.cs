using UnityEngine;

public class UIController : MonoBehaviour
{
    public tk2dTextMesh deckText;

    /// <summary>
    /// Shows the cards left in the deck; -1 shows nothing.
    /// </summary>
    public void UpdateDeckDisplay(int amount)
    {
        deckText.text = amount == -1 ? "" : amount.ToString();
    }
}
