/*
 * Shows the stored gold count. It refreshes on enable and whenever a ShopMessages.CoinMessage is
 * published through the UniRx MessageBroker. The subscription is taken in Start and disposed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

public class CoinBar : MonoBehaviour
{
    [SerializeField] private Text coinText;

    private IDisposable subsriptions;
    // Use this for initialization
    void Start()
    {
        subsriptions = MessageBroker.Default.Receive<ShopMessages.CoinMessage>().Subscribe(HandleCoinMessage);
        UpdateCoin();
    }
    private void OnEnable()
    {
        UpdateCoin();
    }
    void OnDestroy()
    {
        subsriptions.Dispose();
    }

    public void OnClickInapp()
    {
    }

    private void UpdateCoin()
    {
        coinText.text = LWDataManager.GetGolds().ToString();
    }

    public void HandleCoinMessage(ShopMessages.CoinMessage msg)
    {
        UpdateCoin();
    }
}
