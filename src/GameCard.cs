/*
 * Shows one collectible card's sprite with an owned-or-needed count, greyed out until it counts as
 * owned. It refreshes on every enable. Pets count as owned at level 1 or above and show their
 * count against 4 to the power of their level. Other cards count as owned at 10 copies and show
 * their count out of 10.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class GameCard : MonoBehaviour
{
    public Image cardImage;
    public Text cardText;
    public CardObject config;
    private bool isOwnObj;

    public Material grayscaleMaterial;

    // Use this for initialization
    void Start()
    {
       
    }
    private void OnEnable()
    {

        UpdateInfo();
    }
    // Update is called once per frame
    void Update()
    {

    }
    private void UpdateInfo()
    {
        cardImage.sprite = config.image;
        var numberCard = LWDataManager.GetNumberCard(config.idObject,config.type);
        if (config.type == CARD_TYPE.PET)
        {
            var level = LWDataManager.GetPetLevel(config.idObject);
            isOwnObj = level > 0;
            // For example, level 2 shows "n/16" and level 0 shows "n/1".
            cardText.text = numberCard + "/" + (int)(Mathf.Pow(4, level)) ;
        }
        else
        {
            isOwnObj = numberCard >= 10;
            cardText.text = numberCard + "/" + 10;
        }

        // A null material returns the Image to its default material, so owned cards draw in
        // colour.
        cardImage.material = isOwnObj ? null : grayscaleMaterial;
    }
}
