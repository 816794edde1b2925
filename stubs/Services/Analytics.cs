// Stand-in for the analytics service: each event is logged with its values.
using UnityEngine;

public static class Analytics
{
    public static void LogDailyLogin(int day)
    {
        Debug.Log("Analytics: daily_login " + day);
    }

    public static void LogPlayTwicePerDay()
    {
        Debug.Log("Analytics: play_twice_per_day");
    }

    public static void LogRate()
    {
        Debug.Log("Analytics: rate");
    }

    public static void LogEndGameLose(string level)
    {
        Debug.Log("Analytics: end_game_lose " + level);
    }

    public static void LogSpentCredit(string reason, int amount)
    {
        Debug.Log("Analytics: spent_credit " + reason + " " + amount);
    }
}
