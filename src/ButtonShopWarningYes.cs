/*
 * Clicking broadcasts "CloseWarning"; any registered listeners do the actual closing.
 */
using UnityEngine;

public class ButtonShopWarningYes : MonoBehaviour
{
    private void OnClick()
    {
        Messenger.Broadcast("CloseWarning");
    }
}
