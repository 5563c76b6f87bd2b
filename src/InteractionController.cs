/*
 * Finds the AbilityController on its own object when Awake runs.
 */
using UnityEngine;

public class InteractionController : MonoBehaviour
{
    public AbilityController abilityController;

    void Awake()
    {
        abilityController = GetComponent<AbilityController>();
    }
}
