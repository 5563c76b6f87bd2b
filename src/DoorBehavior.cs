/*
 * The lockpick direction of a door card; it starts at up, the first value.
 */
using UnityEngine;

public class DoorBehavior : MonoBehaviour
{
    public enum LockpickDir
    {
        up,
        down,
        left,
        right
    }

    public LockpickDir currentLockpickDir;
}
