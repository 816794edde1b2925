/*
 * Shows the player's life as icons: UpdateLife hides the icons beyond MaxHealth and greys those at
 * or beyond the current life.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class PanelLifeController : MonoBehaviour {

    public Image[] lifeIcons;
    CharacterBehavior player;
    bool isSetup;
    int maxLife;
    Color colorNormal;
    public Color colorDisable;

    void Awake()
    {
        colorNormal = Color.white;
    }

	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateLife(CharacterBehavior currentPlayer, int currentLife)
    {
        player = currentPlayer;
        maxLife = player.BehaviorParameters.MaxHealth;
        Debug.Log(maxLife);
        // Example: MaxHealth 3 and life 2 give icons 0 and 1 in white, icon 2 in colorDisable, and
        // the rest hidden.
        for (int i=0; i< lifeIcons.Length; i++)
        {
            //update visible
            lifeIcons[i].gameObject.SetActive(i < maxLife);

            //upate color
            lifeIcons[i].color = i < currentLife ? colorNormal : colorDisable;
        }
    }
}
