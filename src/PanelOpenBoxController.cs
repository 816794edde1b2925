/*
 * Detail panel for one cube type. SetupData shows its name, gold range, stored count and the pet
 * and hero cards it can give. It hides the buy button for cube id 1 and disables Open when no
 * cubes are stored. OpenBox spends one cube, starts the card reveal, runs SetupData again with the
 * lower count and refreshes every GameCube. SetupCard reuses a container's child images and
 * creates or hides children so there is one visible image per card.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class PanelOpenBoxController : MonoBehaviour
{
    public CubeObject config;
    public Text textNameCube;
    public Text textCoin;
    public Text textNumberCube;
    public Transform panelPet;
    public Transform panelHero;
    public GameObject imagePrefab;

    public SkeletonGraphic imageBoxBig, imageBoxSmall;

    public GameObject buttonBuyBox;
    public Button buttonOpen;
    public PanelGotCard panelGotCard;
    public GameObject panelBuyCube;
    private int numberCube;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetupData(CubeObject data,int numberCube)
    {
        config = data;
        this.numberCube = numberCube;
        textNameCube.text = config.cubeName;
        textCoin.text = config.minGold + " - " + config.maxGold;
        // Examples: "1 CUBE", "0 CUBES", "3 CUBES".
        textNumberCube.text = numberCube + " CUBE" + (numberCube != 1 ? "S" : string.Empty);
        SetupCard(config.petCards, panelPet);
        SetupCard(config.heroCards, panelHero);
        buttonBuyBox.SetActive(config.idCube != 1);
        buttonOpen.interactable = numberCube > 0;

        imageBoxBig.Skeleton.SetSkin("skin"+config.idCube);
        imageBoxSmall.Skeleton.SetSkin("skin"+config.idCube);

    }
    public void SetupCard(CardObject[] cards, Transform parent)
    {
        // Example: 5 children and 3 cards hide children 3 and 4. 2 children and 4 cards create two
        // more. In both cases the first loop leaves at least one child per card.
        if (parent.childCount > cards.Length)
        {
            for (int i = cards.Length; i < parent.childCount; i++)
            {
                parent.GetChild(i).gameObject.SetActive(false);
            }
        }
        else if (parent.childCount < cards.Length)
        {
            for (int i = parent.childCount; i < cards.Length; i++)
            {
                Instantiate(imagePrefab, parent);
            }
        }
        for (int i = 0; i < cards.Length; i++)
        {
            parent.GetChild(i).gameObject.SetActive(true);
            parent.GetChild(i).GetComponent<Image>().sprite = cards[i].image;
        }
    }
    public void OpenBox()
    {
        panelGotCard.SetupData(config);
        panelGotCard.gameObject.SetActive(true);
        // Decrements the cached count, not a fresh read. Open is disabled at 0, so the button
        // cannot push it below zero.
        LWDataManager.SetNumberCube(config.idCube,numberCube - 1);
        SetupData(config, numberCube - 1);
        // Only active GameCube objects are found, so inactive ones refresh on their own next
        // Start.
        var gameCubes = FindObjectsOfType<GameCube>();
        for (int i = 0; i < gameCubes.Length; i++)
        {
            gameCubes[i].UpdateCubeInfo();
        }
    }
    public void BuyCube()
    {
        gameObject.SetActive(false);
        panelBuyCube.SetActive(true);
    }
}
