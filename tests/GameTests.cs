/*
 * Plays whole sessions through Host.Execute and Engine.Frame as typed commands would, then checks
 * the scene's objects, the GameController's fields, the GUIText labels and the log file that the
 * session writes. Each test first calls Open, which clears the static quit flag, deletes the log
 * for its ID and walks the menu into the Main scene. Each test passes its own ID, so it reads back
 * only its own log, while Engine and PlayerPrefs stay static and are shared across tests. Each
 * wait is converted to 0.02-second frames, and the inputs it holds last only for that wait.
 */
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
        // Logs are written under Application.dataPath, so pointing it at the temp folder keeps
        // test logs out of the working directory.
        Application.dataPath = Path.GetTempPath();
    }

    static string Log(string id) => Path.Combine(Application.dataPath, id + "Log.txt");

    static GameController Game() => GameObject.FindWithTag("GameController").GetComponent<GameController>();

    /// <summary>Opens the menu and types the ID; with a condition, clicks it and Start.</summary>
    static void Open(string id, string condition = null)
    {
        // The flag is static and survives a test that quit, such as EscapeQuits; left set, it
        // would stop every later wait after no frames.
        Engine.QuitRequested = false;
        File.Delete(Log(id));
        SceneManager.LoadScene("Start");
        // Two frames are needed: the load happens at the end of the first, and the second runs the
        // menu's Start.
        Host.Execute("wait 0.04");
        Host.Execute("type " + id);
        if (condition != null)
            Host.Execute("click Select" + condition);
        Host.Execute("click StartGame");
        // Two frames again: the click asks for Main to load, so the first frame builds it and the
        // second starts its scripts.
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
        // The clip is replaced before the first wave reads it, which makes the phoneme side fixed
        // for this trial.
        game.AllTrials[0] = clip;
        // 2.2 seconds is 110 frames, enough for the first wave's enemies to spawn.
        Host.Execute("wait 2.2");

        string log = File.ReadAllText(Log(condition));
        Assert.Contains("Participant is " + condition, log);
        Assert.Contains("Condition is " + condition, log);
        Assert.Contains(DateTime.Now.ToString("dd/MM/yyyy"), log);
        Assert.Contains("trial_num: 0 hindi: " + clip + " LevelOfDif: 1", log);
        bool retroflex = clip.Contains("_r_");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Contains(enemies, enemy => enemy.name == game.hazards[retroflex ? 3 : 4].name + "(Clone)");
        // Enemies at x 0 are skipped, and every other enemy must sit on the left for a retroflex
        // clip and on the right for a dental one.
        Assert.All(enemies.Where(enemy => enemy.transform.position.x != 0), enemy => Assert.Equal(retroflex, enemy.transform.position.x < 0));
        GameObject cue = GameObject.Find(game.hazards[retroflex ? 5 : 6].name + "(Clone)");
        // In Conc the cue copy must exist at x 0; in Pred the cue is either absent or off centre.
        Assert.Equal(condition == "Conc", cue != null && cue.transform.position.x == 0);
    }

    [Fact]
    public void PlayerMovesInsideItsBoundaryAndFiresAtItsRate()
    {
        Open("Player", "Predictive");
        GameObject player = GameObject.FindWithTag("Player");
        // 50 frames of full right input are more than enough to reach the edge, and the extra
        // still frame checks that the ship stays clamped at xMax 6.
        Host.Execute("wait 1 Horizontal=1");
        Host.Execute("wait 0.02");
        Assert.Equal(6, player.transform.position.x);

        Host.Execute("wait 0.02 Fire1");
        Assert.NotNull(GameObject.Find("Shot1(Clone)"));
        // Fire1 is held for six frames, or 0.12 seconds, in all, which is less than the 0.25 fire
        // rate, so only one shot is logged.
        Host.Execute("wait 0.1 Fire1");
        Assert.Single(Regex.Matches(File.ReadAllText(Log("Player")), "Fire 1 shot at"));
    }

    [Fact]
    public void ShotMeetingAnEnemyScoresAndRemovesBoth()
    {
        Open("Shot", "Predictive");
        GameController game = Game();
        // The asteroid is placed at z 6, straight ahead of the player, which starts at the origin,
        // so the shot fired next meets it within 0.4 seconds.
        UnityEngine.Object.Instantiate(game.hazards[0], new Vector3(0, 0, 6), Quaternion.identity);
        Host.Execute("wait 0.02 Fire1");
        Host.Execute("wait 0.4");

        Assert.Equal("Score:   10", game.scoreText.text);
        Assert.Null(GameObject.Find("Asteroid(Clone)"));
        Assert.Null(GameObject.Find("Shot1(Clone)"));
    }

    [Fact]
    public void ScorePastTheThresholdAddsALife()
    {
        Open("Bonus", "Predictive");
        GameController game = Game();
        // 200 points still leaves 3 lives, and one more point passes the threshold and adds the
        // fourth.
        game.AddScore(200);
        Assert.Equal(3, game.lives);

        game.AddScore(1);
        Assert.Equal(4, game.lives);
        Assert.Equal("B o n u s L i f e   !", game.bonusText.text);
        Assert.NotNull(GameObject.FindWithTag("BonusLife"));
    }

    [Fact]
    public void EnemyMeetingThePlayerCostsALifeAndTheLastEndsTheGame()
    {
        Open("Lost", "Predictive");
        GameController game = Game();
        // At z 3 the asteroid reaches the player at the origin within 0.4 seconds, and that
        // contact costs one life.
        UnityEngine.Object.Instantiate(game.hazards[0], new Vector3(0, 0, 3), Quaternion.identity);
        Host.Execute("wait 0.4");
        Assert.Equal(2, game.lives);

        game.lives = 1;
        UnityEngine.Object.Instantiate(game.hazards[0], new Vector3(0, 0, 3), Quaternion.identity);
        Host.Execute("wait 0.4");
        Assert.Equal("Game over!", game.gameOverText.text);
        Assert.Equal("P r e s s   'R'   t o   R e s t a r t !", game.lvlUp.text);
        Assert.Matches("Total duration: .+\nscore 0", File.ReadAllText(Log("Lost")));

        // The lower-case r matches the lookup that GetKey(KeyCode.R) makes, so restart returns to
        // the menu.
        Host.Execute("wait 0.04 r");
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void WavesEndAsEnemiesLeaveAndTheLevelRisesAtTrialFive()
    {
        Open("Levels", "Predictive");
        GameController game = Game();
        // At most 1000 frames, or 20 seconds of game time, are run before the assertions would
        // fail.
        for (int frame = 0; frame < 1000 && game.trialNum < 2; frame++)
            Engine.Frame();
        Assert.Contains("trial_num: 2 hindi:", File.ReadAllText(Log("Levels")));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

        for (int frame = 0; frame < 3000 && game.trialNum < 5; frame++)
            Engine.Frame();
        Assert.Equal(2, game.levelOfDifficulty);
        Assert.Equal("Press   'Space'   for   next   level!", game.lvlUp.text);
        Assert.Null(GameObject.FindWithTag("Player"));
        // Holding space for two frames starts level 2, which swaps Background1 for Background2 and
        // brings the player back.
        Host.Execute("wait 0.04 space");
        Assert.Equal("L e v e l :   2", game.levelText.text);
        Assert.NotNull(GameObject.FindWithTag("Background2"));
        Assert.Null(GameObject.FindWithTag("Background1"));
        Assert.NotNull(GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void SessionEndsWithThanksAfterTheLastTrial()
    {
        Open("Thanks", "Predictive");
        GameController game = Game();
        // Cutting the session to two trials ends it quickly with the thanks message.
        game.trials = 2;
        for (int frame = 0; frame < 1000 && game.gameOverText.text == string.Empty; frame++)
            Engine.Frame();
        Assert.Equal("Thanks for playing!", game.gameOverText.text);
        Assert.Contains("Total duration: ", File.ReadAllText(Log("Thanks")));
    }

    [Fact]
    public void EscapeQuits()
    {
        Open("Escape", "Predictive");
        // Holding escape for five frames sets the static quit flag, which the next Open clears.
        Host.Execute("wait 0.1 escape");
        Assert.True(Engine.QuitRequested);
    }
}
