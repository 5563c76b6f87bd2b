using System.Collections;
using UnityEngine;

public static class CardUIUtility
{
    /// <summary>
    /// The landing of a dealt card, once its tween to the slot is over.
    /// </summary>
    public static IEnumerator CoDealCard(Card card, bool isFirstDeal)
    {
        yield return new WaitForSeconds(0.35f);
        AudioController.Play("cardDrop");
    }
}
