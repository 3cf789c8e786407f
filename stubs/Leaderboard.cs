// Stand-in for the store's leaderboard and sign-in service (outside code). It prints each request and
// answers as the platform would: a second later, by SendMessage on "GameUI" with "1" or "0". The board is
// 500 placeholder players, rank r holding (500 - r) * 10 points. The privileged pack is a purchase, asked
// of the billing stand-in: "0" unless paid.
using UnityEngine;

public static class Leaderboard
{
    /// <summary>Seconds before an answer comes back.</summary>
    public const float AnswerDelay = 1f;
    public const string PlayerName = "Player";

    public static int ScoreOfRank(int rank)
    {
        return (500 - rank) * 10;
    }

    /// <summary>Uploads a score; returns its rank, answers finishUpdate.</summary>
    public static int SendScore(int score)
    {
        int rank = 1;
        for (int r = 1; r <= 500; r++)
            if (ScoreOfRank(r) > score) rank++;
        Ask("score " + score + " sent, rank " + rank, "finishUpdate", "1");
        return rank;
    }

    /// <summary>The board screen; answers IsCloseScore when it closes.</summary>
    public static void ShowBoard()
    {
        Ask("board shown", "IsCloseScore", "1");
    }

    /// <summary>The sign-in box (name or phone); answers finishInputName.</summary>
    public static void SignIn()
    {
        Ask("sign-in as " + PlayerName, "finishInputName", "1");
    }

    public static void Share(string text)
    {
        Ask("share \"" + text + "\"", "finishShare", "1");
    }

    /// <summary>The privileged pack: a purchase; answers finishPri "1" only when paid.</summary>
    public static void Privileged()
    {
        Ask("privileged pack", "finishPri", Billing.Pay("privileged", "10", "1") ? "1" : "0");
    }

    static void Ask(string request, string answer, string value)
    {
        Engine.Out("leaderboard: " + request + " -> " + answer + " " + value);
        PlatformAnswer a = new GameObject("PlatformAnswer").AddComponent<PlatformAnswer>();
        a.method = answer;
        a.value = value;
    }
}

/// <summary>An answer on its way back from the platform: sent to "GameUI" after the delay.</summary>
public class PlatformAnswer : MonoBehaviour
{
    public string method, value;
    float wait = Leaderboard.AnswerDelay;

    void Update()
    {
        wait -= Time.deltaTime;
        if (wait > 0) return;
        Destroy(gameObject);
        GameObject ui = GameObject.Find("GameUI");
        if (ui != null) ui.SendMessage(method, value);
    }
}
