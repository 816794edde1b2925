using UnityEngine;

// The level's death handler; Resume lets time run again after the death screen.
public class DieController : MonoBehaviour
{
    public void Resume()
    {
        Time.timeScale = 1;
    }
}
