/*
 * Drives a boss health bar's fill amount. It first fills from 0 to 1 at one unit per second as an
 * intro, then follows the target passed to UpdateHealth. SetupBoss shows the portrait for the
 * current zone.
 */
using UnityEngine;
using UnityEngine.UI;
public class BossLifePanel : MonoBehaviour
{
    public GameObject[] imageBosses;
    public Image healthImage;
    public float speedHealth;
    private float currentHealth;

    private float targetHealth = 1.0f;
    private bool isInit;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (!isInit)
        {
            if (currentHealth < 1)
            {
                currentHealth += Time.deltaTime;
            }
            else
            {
                currentHealth = 1;
                isInit = true;
            }
        }
        if (isInit)
        {

            // Drops glide down at speedHealth per second, but a higher target snaps at once. For
            // example, current 0.8, target 0.5 and speed 1 reach the target in 0.3 seconds.
            if (currentHealth > targetHealth)
            {
                currentHealth -= speedHealth * Time.deltaTime;
            }
            else
            {
                currentHealth = targetHealth;
            }
        }
        healthImage.fillAmount = currentHealth;
    }
    public void SetupBoss(int zone)
    {
        for (int i = 0; i < imageBosses.Length; i++)
        {
            // Only the portrait whose index equals zone stays active, so a zone outside the array
            // hides all of them.
            imageBosses[i].SetActive(i == zone);
        }
    }
    public void UpdateHealth(float target)
    {

        targetHealth = target;
    }
    /// <summary>
    /// Ends the intro fill early, so the bar starts following targetHealth from its current value.
    /// </summary>
    public void OnInitCompleted()
    {

        isInit = true;
    }
}
