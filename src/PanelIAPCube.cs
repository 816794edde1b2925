/*
 * List of cube packs. BuyPack hides this list and opens the confirm dialog with items[id], so id
 * must be a valid index into items.
 */
using UnityEngine;

public class PanelIAPCube : MonoBehaviour
{
    public IAPCubeItem[] items;
    public PanelConfirmBuyCube panelConfimBuy;
    private void Start()
    {
    }
    private void Update()
    {
    }
    public void BuyPack(int id)
    {

        gameObject.SetActive(false);
        panelConfimBuy.SetupData(items[id]);
        panelConfimBuy.gameObject.SetActive(true);
    }
}
