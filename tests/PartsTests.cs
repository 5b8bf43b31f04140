/*
 * Checks ScoreManager's board evaluation and move choice on a live board, and ChangeColor's
 * channel setters and click behaviour on both a renderer and a light.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>ScoreManager beside the board's LineControllerChecker2, and ChangeColor.</summary>
public class PartsTests
{
    [Fact]
    public void ScoreManagerScoresAThreeSidedSquareAndPlaysTheBestMove()
    {
        var session = GameFixture.Board(4, "mode players");
        var score = Session.Find("LineController").GetComponent<ScoreManager>();
        // An empty board scores 0 with no square left to finish; three sides of square 0 turn this
        // into -1 with EndSqrTrun true.
        Assert.Equal((0, false), (score.Score(), score.EndSqrTrun()));
        foreach (string line in new[] { "line 0 0", "line 0 1", "line 0 2" })
        {
            session.Run(line);
        }
        Assert.Equal((-1, true), (score.Score(), score.EndSqrTrun()));

        // PlayBestMove sets exactly one interactable line's value to 1, the fourth side of square
        // 0; releasing the mouse commits it, drawing the fourth line and leaving the square at
        // '?'.
        score.PlayBestMove();
        var chosen = LineControllerChecker2.Instance.slidesList.SelectMany(q => q.list).Distinct().Where(l => l.interactable && l.value == 1f);
        Assert.Same(LineControllerChecker2.Instance.slidesList[0].list[3], Assert.Single(chosen));
        EngineHost.ReleaseMouse();
        session.Run("wait 1");
        Assert.Equal(4, GameFixture.Drawn);
        Assert.Contains("| ? |", session.Screen());
    }

    [Fact]
    public void ChangeColorSetsChannelsAndARandomColourOnClick()
    {
        GameFixture.Start();
        var cube = new GameObject("Cube");
        var renderer = cube.AddComponent<Renderer>();
        var cubeColor = cube.AddComponent<ChangeColor>();
        var lamp = new GameObject("Lamp");
        var light = lamp.AddComponent<Light>();
        var lampColor = lamp.AddComponent<ChangeColor>();

        // Each setter changes one channel and leaves the others at 1, on the material colour for
        // the cube and on the light colour for the lamp.
        cubeColor.SetRed(0.25f);
        cubeColor.SetGreen(0.5f);
        lampColor.SetBlue(0.75f);
        Assert.Equal(new Color(0.25f, 0.5f, 1f, 1f), renderer.material.color);
        Assert.Equal(new Color(1f, 1f, 0.75f, 1f), light.color);

        // A click gives each object a new colour while alpha stays at 1.
        Assert.True(EngineHost.Click(cube));
        Assert.True(EngineHost.Click(lamp));
        Assert.NotEqual(new Color(0.25f, 0.5f, 1f, 1f), renderer.material.color);
        Assert.NotEqual(new Color(1f, 1f, 0.75f, 1f), light.color);
        Assert.Equal((1f, 1f), (renderer.material.color.a, light.color.a));
    }
}
