using UnityEngine;

// A scene's root behaviour: the Escape key and the application pausing or resuming become calls the
// scene answers.
public abstract class BaseScene : MonoBehaviour
{
    protected abstract void OnPause();
    protected abstract void OnResume();
    protected abstract void OnPressEscape();

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPressEscape();
        }
    }

    protected virtual void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }
    }
}
