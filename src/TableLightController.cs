using System.Collections;
using UnityEngine;

/// <summary>
/// The lights on the table, one a cell.
/// </summary>
public class TableLightController : MonoBehaviour
{
    [HideInInspector]
    public GameController GC;
    public bool[,] lights;

    void Awake()
    {
        GC = GetComponent<GameController>();
        lights = new bool[GC.width, GC.height];
    }

    public IEnumerator CoToggleLight(int x, int y, bool on, float delay)
    {
        yield return new WaitForSeconds(delay);
        lights[x, y] = on;
    }
}
