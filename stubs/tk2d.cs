// Stand-ins for 2D Toolkit's text mesh, sprites and UI item: they keep what is set on them and
// draw nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public int SortingOrder;
}

public class tk2dSprite : MonoBehaviour
{
    public int SortingOrder;
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public int SortingOrder;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    /// <summary>
    /// What a tap on the item does.
    /// </summary>
    public void Click()
    {
        sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
    }
}
