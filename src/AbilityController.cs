using System.Collections;
using UnityEngine;

/// <summary>
/// Uses an equipment card on a target. The used card is put away but keeps its slot.
/// </summary>
public class AbilityController : MonoBehaviour
{
    [HideInInspector]
    public GameController GC;

    void Awake()
    {
        GC = GetComponent<GameController>();
    }

    public IEnumerator CoUseAbilityCard(Card equipmentCard, Card targetCard)
    {
        equipmentCard.gameObject.SetActive(false);
        if (equipmentCard.cardType == Card.CardType.BlackJack)
        {
            // The target is knocked out; its cell is refilled by the blackjack deal.
            yield return new WaitForSeconds(0.5f);
            targetCard.gameObject.SetActive(false);
            GC.cards[targetCard.x, targetCard.y] = GC.empty;
            GC.replayController.isBlackJackDealInProgress = false;
        }
        else if (equipmentCard.cardType == Card.CardType.BlindingPowder)
        {
            LookingBehavior lookingBehavior = targetCard.GetComponent<LookingBehavior>();
            lookingBehavior.currentLookingDirs.Clear();
            lookingBehavior.UpdateLooking();
            targetCard.cardUI.UpdateCardLookingUI();
            targetCard.cardUI.AddStateIcon(CardUI.StateIcons.blindingPowder);
        }
    }
}
