using UnityEngine;

// The wait for the next ticket, counted in real time.
public class PanelTicket : MonoBehaviour
{
    public float timeWait = 600;
    public float timeLeft;

    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.unscaledDeltaTime;
        }
    }

    public void ResetTimeWait()
    {
        timeLeft = timeWait;
    }
}
