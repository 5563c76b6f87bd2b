/*
 * Drives one row of the daily results list. It sorts its texts and icons above its own background
 * and wires the row's replay button to start that row's replay through the results menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultItemController : MonoBehaviour
{ 
    public tk2dTextMesh rankText, playerText, scoreText, chestText;
    public tk2dSprite treasureIcon, chestIcon;
    public tk2dSlicedSprite bg;
    public tk2dUIItem replayButton;
    public tk2dTextMesh replayButtonText;
    public List<tk2dSprite> equipmentIcons = new List<tk2dSprite>();
    public DailyResultMenuController dailyResultMenuController;
    string replayID;
    public void MoveToLayer(int layer)
    {
        // Keeps the background one step below everything else in the row. With layer 10, bg gets
        // 11 and every text and icon gets 12.
        rankText.SortingOrder = layer + 2;
        playerText.SortingOrder = layer + 2;
        scoreText.SortingOrder = layer + 2;
        chestText.SortingOrder = layer + 2;
        treasureIcon.SortingOrder = layer + 2;
        chestIcon.SortingOrder = layer + 2;

        foreach (tk2dSprite item in equipmentIcons)
        {
            item.SortingOrder = layer + 2;
        }

        bg.SortingOrder = layer + 1;
    }

    public void SetupReplayButton(string rID)
    {
        replayID = rID;
        replayButton.sendMessageTarget = gameObject;
        // The button calls this method by its name string, so renaming StartReplay breaks the link
        // without any compile error.
        replayButton.SendMessageOnClickMethodName = "StartReplay";
    }

    void StartReplay()
    {
        // The coroutine runs on the menu controller rather than on this row, so its lifetime
        // follows the menu object.
        dailyResultMenuController.StartCoroutine(dailyResultMenuController.CoStartReplay(replayID));
    }
}
