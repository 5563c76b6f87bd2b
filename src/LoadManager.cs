/*
 * A singleton set in Awake. The overlay flag starts true and is cleared after a delay given in
 * milliseconds, so 500 waits 0.5 s.
 */
using System.Collections;
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    public static LoadManager Instance;
    public bool isLoadOverlayShown = true;

    void Awake()
    {
        Instance = this;
    }

    public IEnumerator CoHideLoadOverlay(int milliseconds)
    {
        yield return new WaitForSeconds(milliseconds / 1000f);
        isLoadOverlayShown = false;
    }
}
