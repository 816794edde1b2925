/*
 * Offers a free trial of a random unowned character, paid for with a rewarded ad. OnEnable pauses
 * time and closes at once if no ad is ready or every character is owned; otherwise it shows the
 * chosen character's name, head and gun. FreeTry shows the ad, and a finished ad runs
 * SwitchCharacter, which swaps a new instance of that character in for the current player. The
 * exit paths set the time scale back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class PanelFreeTryInGame : MonoBehaviour
{

    public CharacterDatabase[] characters;

    public Text textNameCharacter, textNameGun;
    public Image imageCharacter, imageGun;
    public GameObject buttonFreeTry;
    CharacterDatabase currentCharacter;

    CharacterApplying characterApplying;
    //Store character not owned
    List<CharacterDatabase> listCharacter = new List<CharacterDatabase>();

    void Awake()
    {
        // Found once; its characters array is indexed by character id in SwitchCharacter.
        characterApplying = FindObjectOfType<CharacterApplying>();
    }


	// Use this for initialization
	void Start () {
		
	}

    void OnEnable()
    {
        Time.timeScale = 0;
        // Time is restored here because the panel stopped it just above.
        if (!PersistentSingleton<AdmobAds>.Instance.IsRewardReady())
        {
            gameObject.SetActive(false);
            Debug.Log("nO AD");
            Time.timeScale = 1;
            return;
        }
        listCharacter.Clear();
        for (int i = 0; i < characters.Length; i++)
        {
            if (!LWDataManager.IsOwnedCharacter(characters[i].id))
            {
                listCharacter.Add(characters[i]);
            }
        }
        //close panel
        if (listCharacter.Count <= 0)
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;
        }
        else
        {
            //update UI Character
            int randomIndex= Random.Range(0, listCharacter.Count);
            currentCharacter = listCharacter[randomIndex];
            textNameCharacter.text = currentCharacter.characterName;
            // Index 5 of listGun supplies both the gun name and the gun image shown for the trial.
            textNameGun.text = currentCharacter.listGun[5].Name;
            imageCharacter.sprite = currentCharacter.headSprite;
            imageGun.sprite = currentCharacter.listGun[5].itemSprite;

        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void FreeTry()
    {
        Debug.Log("Free Try");
        if (PersistentSingleton<AdmobAds>.Instance.IsRewardReady())
        {
            PersistentSingleton<AdmobAds>.Instance.ShowVideoReward(HandleShowResult, true);
        }
        else 
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                //switch character
                Switch();

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                gameObject.SetActive(false);
                Time.timeScale = 1;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                gameObject.SetActive(false);
                Time.timeScale = 1;
                break;
        }
    }

    public void Switch()
    {
        StartCoroutine(SwitchCharacter());
    }

    /// <summary>
    /// Waits for the end of the frame before swapping the player.
    /// </summary>
    public IEnumerator SwitchCharacter()
    {
        //wait frame end;
        yield return new WaitForEndOfFrame();
        Debug.Log("Switch");
        int currentHealth = PersistentSingleton<GameManager>.Instance.Player.Health;
        GameObject oldCharacter = PersistentSingleton<GameManager>.Instance.Player.PlayerTransform.gameObject;
        //instatiate
        CharacterBehavior player = Instantiate(characterApplying.characters[currentCharacter.id]);
        // MaxHealth is raised by the weapon level stored under "-1" for
        // LWDataManager.currentCharacter, not for the trial character's id, and InitHealth follows
        // it; the old player's health is then carried over.
        player.BehaviorParameters.MaxHealth = player.BehaviorParameters.MaxHealth + LWDataManager.WeaponLevel(LWDataManager.currentCharacter, "-1");
        player.BehaviorParameters.InitHealth = player.BehaviorParameters.MaxHealth;
        player.Health = currentHealth;
        player.transform.position = PersistentSingleton<GameManager>.Instance.Player.PlayerTransform.position;

        PlayerBulletStorage bullet = player.GetComponent<PlayerBulletStorage>();
        bullet.ChangeWeapon(4);

        // Only the camera's x follows the new player, and the ProCamera2D targets are then
        // replaced so it tracks the new transform.
        Vector3 camPos = Camera.main.transform.position;
        camPos.x = player.transform.position.x;
        Camera.main.transform.position = camPos;

        LevelManager.Instance.SetCharacter(player);
        GUIManager.Instance.panelLife.UpdateLife(player, player.Health);

        ProCamera2D _cameraController = FindObjectOfType<ProCamera2D>();
        _cameraController.RemoveAllCameraTargets();
        _cameraController.AddCameraTarget(player.transform);
        Context.currentCharacter = currentCharacter.id;

        // The old character is destroyed only after the level, life panel and camera point to the
        // new one.
        Destroy(oldCharacter);
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    public void Disappear()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void Close()
    {
        GetComponent<Animator>().Play("Disappear", 0);
    }
}
