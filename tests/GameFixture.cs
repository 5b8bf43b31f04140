using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AudienceNetwork;
using Billing;
using Firebase.Analytics;
using GooglePlayGames;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a fresh session of the host for each test: every static Instance and stand-in record is
/// cleared, and Random is seeded.
/// </summary>
public static class GameFixture
{
    public static Session Start(int seed = 1, bool paid = false)
    {
        foreach (var type in typeof(GM).Assembly.GetTypes())
        {
            var instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
            if (instance != null && !instance.IsInitOnly)
            {
                instance.SetValue(null, null);
            }
        }
        AdRecords.Clear();
        FirebaseAnalytics.LoggedEvents.Clear();
        Store.Reset();
        // Online: a new platform, no pending invitation, and a fixed local user (participant "p_Amy").
        PlayGamesHost.Reset();
        PlayGamesPlatform.Instance.localUser.userName = "Amy";
        OnLineInvitationManager.Instance.ClearInvitation();
        if (paid)
        {
            Store.MarkBought(IAPManager.ProProductId);
        }
        UnityEngine.Random.InitState(seed);
        return new Session();
    }

    public static Session Board(int size, params string[] settings)
    {
        var session = Start();
        foreach (string setting in settings.Concat(new[] { "size " + size, "play" }))
        {
            session.Run(setting);
        }
        return session;
    }

    static LineControllerChecker2 Lines => LineControllerChecker2.Instance;

    /// <summary>How many sides of square q are drawn.</summary>
    public static int Sides(int q) => Lines.slidesList[q].list.Count(l => !l.interactable);

    /// <summary>The first side of square q not drawn yet.</summary>
    public static int OpenSide(int q) => Lines.slidesList[q].list.FindIndex(l => l.interactable);

    /// <summary>How many lines are drawn on the board.</summary>
    public static int Drawn => Lines.slidesList.SelectMany(q => q.list).Distinct().Count(l => !l.interactable);

    /// <summary>The text square q shows, or "" while hidden.</summary>
    public static string SquareText(int q) => Lines.buttonText[q].enabled ? Lines.buttonText[q].text : string.Empty;

    /// <summary>The win panel's text, or null while it is hidden.</summary>
    public static string Win => Lines.winPanel.activeInHierarchy ? Lines.winnerNameText.text : null;

    /// <summary>Every line: each square's sides 0..3, squares in the given order (row-major by default).</summary>
    public static List<(int, int)> Order(params int[] squares) =>
        (squares.Length > 0 ? squares : Enumerable.Range(0, Lines.slidesList.Count)).SelectMany(q => Enumerable.Range(0, 4).Select(l => (q, l))).ToList();

    /// <summary>
    /// Plays to the win panel as a user would: claims a square shown closed, else taps the next open
    /// line of the order, waiting while the board is locked (the computer's turn).
    /// </summary>
    public static void PlayOut(Session session, List<(int, int)> order = null)
    {
        order ??= Order();
        for (int i = 0; i < 300 && Win == null; i++)
        {
            int q = Array.FindIndex(Lines.buttonList, b => b.interactable && b.GetComponent<CanvasGroup>().alpha > 0f);
            int next = order.FindIndex(o => Lines.slidesList[o.Item1].list[o.Item2].interactable);
            string said = q >= 0 ? session.Run("claim " + q)
                : next >= 0 ? session.Run("line " + order[next].Item1 + " " + order[next].Item2) : "refused";
            if (said.StartsWith("refused"))
            {
                session.Run("wait 1");
            }
        }
    }
}
