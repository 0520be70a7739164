/*
 * Clicking broadcasts "HideSocialNotification"; any registered listeners do the hiding.
 */
using UnityEngine;

public class ButtonSocialOkay : MonoBehaviour
{
    private void OnClick()
    {   
        Messenger.Broadcast("HideSocialNotification");
    }
}
