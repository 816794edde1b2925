// Stand-in for the platformer engine's game, GUI and sound managers (MoreMountains.CorgiEngine).
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class GameManager : PersistentSingleton<GameManager>
    {
        public CharacterBehavior Player;
        public bool IsStop;
        public bool Paused;

        public void AddGolds(int golds)
        {
            LWDataManager.AddGolds(golds);
        }
    }

    public class GUIManager : Singleton<GUIManager>
    {
        public GameObject panelSwitch;
        public GameObject HUD;
        public GameObject panelShop;
        public GameObject panelConfigController;
        public Text lifeText;
        public Text GoldText;
        public PanelLifeController panelLife;

        // Time is left to the callers: the pause and death panels set the time scale themselves.
        public void SetPause(bool pause)
        {
            GameManager.Instance.Paused = pause;
        }

        public void RefreshGolds()
        {
            if (GoldText != null)
            {
                GoldText.text = LWDataManager.GetGolds().ToString();
            }
        }

        public void CollectCoin(GameObject coin)
        {
            coin.SetActive(false);
        }
    }

    // No audio device: what would play is logged.
    public class SoundManager : PersistentSingleton<SoundManager>
    {
        public bool MusicOn = true;
        public bool SfxOn = true;
        public AudioClip CurrentMusic;
        public bool MusicPaused;

        public void PlayBackgroundMusic(AudioClip music)
        {
            CurrentMusic = music;
            // With music off the clip is kept, paused, until UnPauseMusic.
            MusicPaused = !MusicOn;
            if (MusicOn)
            {
                Debug.Log("SoundManager: music " + music?.name);
            }
        }

        public void PauseMusic()
        {
            MusicPaused = true;
        }

        public void UnPauseMusic()
        {
            MusicPaused = false;
        }

        public void PlayOneShot(AudioClip clip, float volume)
        {
            if (SfxOn)
            {
                Debug.Log("SoundManager: sfx " + clip?.name);
            }
        }

        public void PlaySound(AudioClip clip, Vector3 position)
        {
            PlayOneShot(clip, 1);
        }
    }
}
