/*
 * A level pickup that sends the player to the main menu's upgrade view. Start hides it when the
 * isShowUpgrade preference is already "true" or the current character's weapon "0" level is not 0.
 * Touching it sets the flag in Context and in preferences and loads the main menu scene.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class UpgradeItem : MonoBehaviour {
	// Use this for initialization
	void Start () {

		string value=PlayerPrefs.GetString ("isShowUpgrade", string.Empty);
		if (value.Equals ("true")) {
			gameObject.SetActive (false);
		}

		if (LWDataManager.WeaponLevel (LWDataManager.currentCharacter, "0") != 0) {
			gameObject.SetActive (false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<ICharacterBehavior>() != null)
        {
            Context.isShowUpgrade = true;
            Singleton<LevelManager>.Instance.GotoLevel("Contra_MainMenu");
            // The stored flag is what Start checks, so the pickup stays hidden on later loads.
            PlayerPrefs.SetString("isShowUpgrade", "true");
        }
    }
}
