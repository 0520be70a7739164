/*
 * Holds the player's currency: OnGainCurrency adds a change and broadcasts the new total on
 * CurrencyUpdate; parts holds four integers.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public GameObject gameData;

    public int playerCurrency = 0;

	void Awake ()
    {
	}

    void Start()
    {
        gameData = GameObject.FindGameObjectWithTag("Game Data");
    }

    void OnGainCurrency(int change)
    {
        playerCurrency += change;
        Messenger.Broadcast<int>("CurrencyUpdate", playerCurrency);

    }

    public int[] parts = new int[4];
}
