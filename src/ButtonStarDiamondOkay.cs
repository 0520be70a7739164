/*
 * Clicking broadcasts "HideStarDiamondNotification"; any registered listeners do the hiding.
 */
using UnityEngine;

public class ButtonStarDiamondOkay : MonoBehaviour
{
    private void OnClick()
    {
        Messenger.Broadcast("HideStarDiamondNotification");
    }
}
