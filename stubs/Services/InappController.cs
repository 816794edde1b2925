// Stand-in for the in-app purchase store: it knows no product, so nothing is ever paid or granted.
using UnityEngine;
using MoreMountains.Tools;

public class InappController : Singleton<InappController>
{
    public string GetPrice(string productId)
    {
        return "--";
    }

    public void BuyProduct(string productId)
    {
        Debug.Log("InappController: " + productId + " not paid, nothing granted");
    }
}
