using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Sessions through the example's scenes and commands, as a participant plays them.</summary>
public class GameTests
{
    static GameTests()
    {
        Host.RegisterScenes();
        Application.dataPath = Path.GetTempPath();
    }

    static string Log(string id) => Path.Combine(Application.dataPath, id + "Log.txt");

    static GameController Game() => GameObject.FindWithTag("GameController").GetComponent<GameController>();

    /// <summary>Opens the menu and types the ID; with a condition, clicks it and Start.</summary>
    static void Open(string id, string condition = null)
    {
        Engine.QuitRequested = false;
        File.Delete(Log(id));
        SceneManager.LoadScene("Start");
        Host.Execute("wait 0.04");
        Host.Execute("type " + id);
        if (condition != null)
            Host.Execute("click Select" + condition);
        Host.Execute("click StartGame");
        Host.Execute("wait 0.04");
    }

    [Fact]
    public void MenuStartsTheGameOnlyOnceAConditionIsChosen()
    {
        Open("Menu");
        Assert.Null(GameObject.FindWithTag("GameController"));

        Host.Execute("click SelectPredictive");
        Host.Execute("click StartGame");
        Host.Execute("wait 0.04");
        Assert.NotNull(GameObject.FindWithTag("GameController"));
        Assert.Equal("Menu", PlayerPrefs.GetString("ParticipantID"));
        Assert.Equal("Pred", PlayerPrefs.GetString("Condition"));
    }

    [Theory]
    [InlineData("Predictive", "Pred", "an_t1_r_ii0")]
    [InlineData("Concurrent", "Conc", "ba_t1_r_ii3")]
    [InlineData("Concurrent", "Conc", "pg_t1_d_ii9")]
    public void TrialIsLoggedAndSendsEnemiesDownTheSideOfItsPhoneme(string button, string condition, string clip)
    {
        Open(condition, button);
        GameController game = Game();
        game.AllTrials[1] = clip;
        Host.Execute("wait 2.2");

        string log = File.ReadAllText(Log(condition));
        Assert.Contains("Participant is " + condition, log);
        Assert.Contains("Condition is " + condition, log);
        Assert.Contains(DateTime.Now.ToString("dd/MM/yyyy"), log);
        Assert.Contains("trial_num: 1 hindi: " + clip + " LevelOfDif: 1", log);
        bool retroflex = clip.Contains("_r_");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Contains(enemies, enemy => enemy.name == game.hazards[retroflex ? 3 : 4].name + "(Clone)");
        Assert.All(enemies.Where(enemy => enemy.transform.position.x != 0), enemy => Assert.Equal(retroflex, enemy.transform.position.x < 0));
        GameObject cue = GameObject.Find(game.hazards[retroflex ? 5 : 6].name + "(Clone)");
        Assert.Equal(condition == "Conc", cue != null && cue.transform.position.x == 0);
    }

    [Fact]
    public void PlayerMovesInsideItsBoundaryAndFiresAtItsRate()
    {
        Open("Player", "Predictive");
        GameObject player = GameObject.FindWithTag("Player");
        Host.Execute("wait 1 Horizontal=1");
        Host.Execute("wait 0.02");
        Assert.Equal(6, player.transform.position.x);

        Host.Execute("wait 0.02 Fire1");
        Assert.NotNull(GameObject.Find("Shot1(Clone)"));
        Host.Execute("wait 0.1 Fire1");
        Assert.Single(Regex.Matches(File.ReadAllText(Log("Player")), "Fire 1 shot at"));
    }

    [Fact]
    public void EscapeQuits()
    {
        Open("Escape", "Predictive");
        Host.Execute("wait 0.1 escape");
        Assert.True(Engine.QuitRequested);
    }
}
