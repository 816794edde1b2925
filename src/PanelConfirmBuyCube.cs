/*
 * Confirmation dialog for a cube pack. SetupData fills the prices, box skin and description from
 * an IAPCubeItem, and shows the real-money button only when the item has a store product id.
 * BuyCoin pays in gold when the balance covers the price; otherwise it asks whether to open the
 * shop. Opening the shop clears the BaseBox stack and goes through the boxes panel's shop path.
 * BuyIAP passes the product id to the in-app controller.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
public class PanelConfirmBuyCube : MonoBehaviour
{
    public IAPCubeItem config;
    public Spine.Unity.SkeletonGraphic skeletonBox;
    public Text packInfo;
    public Text textIAP;
    public Text textCoin;
    public GameObject buttonIAP;
    public GameObject buttonCoin;
    public PanelBoxesController panelBoxesController;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetupData(IAPCubeItem data)
    {
        config = data;
        if (!string.IsNullOrEmpty(data.idIAP))
        {
            buttonIAP.SetActive(true);
            textIAP.text = Singleton<InappController>.Instance.GetPrice(data.idIAP);
        }
        else
        {
            buttonIAP.SetActive(false);
        }
        textCoin.text = data.priceCoin + string.Empty;

        // Skins are named "skin" plus the cube id, for example "skin2" for id 2. The open-box and
        // got-card panels use the same scheme.
        skeletonBox.Skeleton.SetSkin("skin" + data.idCube);
        packInfo.text = data.cubeInfo;
    }
    public void BuyCoin()
    {
        // A balance exactly equal to the price is enough.
        if (LWDataManager.GetGolds() >= config.priceCoin)
        {
            // Takes priceCoin and adds numberCube cubes to the stored count when the gold balance
            // covers it.
            LWDataManager.MinusGolds(config.priceCoin);
            var number = LWDataManager.GetNumberCube(config.idCube);
            LWDataManager.SetNumberCube(config.idCube, number + config.numberCube);
        }
        else
        {
            // The dialog's callback argument is ignored. Answering yes only opens the shop.
            Context.Confirm.AddMessageYesNo("Not Enough Money. Open Shop?",
                (o) =>
                {
                    OpenShop();
                });
        }
    }

    public void BuyIAP()
    {
        Singleton<InappController>.Instance.BuyProduct(config.idIAP);
    }
    private void OpenShop()
    {
        BaseBox.StackBox.Clear();
        panelBoxesController.OnClickInapp();
    }
}
