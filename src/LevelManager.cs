using System;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

// The level's mode; none set is a story level with checkpoints.
[Serializable]
public class LevelConfig
{
    public bool IsEndless;
    public bool isFighting;
    public bool isSurvival;
}

public class LevelManager : Singleton<LevelManager>
{
    public LevelConfig levelConfig = new LevelConfig();

    // A level marks the run as in game; MainMenuScene.Start clears it on the menu.
    protected override void Awake()
    {
        base.Awake();
        Context.isIngame = true;
    }

    public void GotoLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    // Makes the hero the one the level plays.
    public void SetCharacter(CharacterBehavior character)
    {
        GameManager.Instance.Player = character;
    }
}
