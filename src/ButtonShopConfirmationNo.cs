/*
 * Clicking broadcasts "CloseConfirmation"; any registered listeners do the actual closing.
 */
using UnityEngine;

public class ButtonShopConfirmationNo : MonoBehaviour
{
    private void OnClick()
    {
        Messenger.Broadcast("CloseConfirmation");
    }
}
