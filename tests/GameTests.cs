/*
 * Plays the game end to end through Host and Engine: tests click buttons, feed touches and
 * contacts, step frames, and then assert on the objects that Engine.Find returns. The helpers
 * build on one another: Menu and Unlock reach the menu or level select, and Play steps frames
 * until a condition holds. Given a ball name, Play answers a falling ball with a Bounce stroke,
 * and WinLevel and LoseLevel use it to play a level to its end. Parallel runs are turned off
 * because Time, Input, PlayerPrefs and Monetization.shown are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's host on a fresh engine with its own PlayerPrefs file, in scene 0, and
/// plays through the same buttons, finger input, contacts and frames that a player gives.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own file. GetTempFileName
    /// creates that file empty, so the first read finds no keys.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public GameTests() => Host.Start(prefs);

    /// <summary>
    /// Removes the save file once the test ends.
    /// </summary>
    public void Dispose() => File.Delete(prefs);

    /// <summary>Closing and opening the game again.</summary>
    void Restart()
    {
        // Writes the values held in memory before the host starts over with the same path, so they
        // are in the file for the new run.
        PlayerPrefs.Save();
        Host.Start(prefs);
    }

    /// <summary>A later run: the start button opens the menu.</summary>
    static void Menu()
    {
        // First set to 1 is the state after the tutorial. A fresh save sends Start to scene 4
        // instead, as the first test checks.
        PlayerPrefs.SetInt("First", 1);
        Host.Click("Start");
    }

    /// <summary>A saved game where levels 1 to count are unlocked; opens the level select.</summary>
    void Unlock(int count)
    {
        // Key n holding 0 marks level n unlocked with no stars. The progress test shows that a
        // fresh save holds 0 for level 1 and -1 for level 12, so -1 is the locked value.
        for (int n = 1; n <= count; n++)
            PlayerPrefs.SetInt(n.ToString(), 0);
        // Saves the keys and starts again, so that the levels are built from them.
        Restart();
        Menu();
        Host.Click("Levels");
    }

    /// <summary>
    /// Hidden panels are expected to be absent from Find, which is what the panel checks rely on.
    /// </summary>
    static bool Active(string name) => Engine.Find(name) != null;

    static T Get<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();

    /// <summary>
    /// Gives null while the object is missing, so Play can run before any ball exists.
    /// </summary>
    static Rigidbody2D Body(string name) => Engine.Find(name)?.GetComponent<Rigidbody2D>();

    /// <summary>Draws a stroke in the lower half and lets the ball touch it.</summary>
    static void Bounce(string ball)
    {
        // The point (540, 300) is mid-width, low on the 1920-pixel screen. The ball is made to hit
        // the stroke's Collider between the press and the release.
        Host.Touch(540, 300, true, false);
        Host.Hit(ball, "Collider");
        Host.Touch(540, 300, false, true);
    }

    /// <summary>Runs frames until done, at most the given seconds; a named ball is kept up by the
    /// player's strokes.</summary>
    static void Play(Func<bool> done, float seconds, string ball = null)
    {
        // The limit counts frames at 60 a second whatever Time.deltaTime is: Play(done, 5) runs at
        // most 300 frames. The condition is checked before each frame.
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            var body = Body(ball);
            // Only a falling ball below y = -3 gets a stroke, and on that pass Bounce takes the
            // place of Engine.Frame.
            if (body != null && body.velocity.y < 0 && body.transform.position.y < -3)
                Bounce(ball);
            else
                Engine.Frame();
        }
        // Fails when the frame limit ran out before done held.
        Assert.True(done());
    }

    /// <summary>
    /// A lifted comparison: while there is no ball the null velocity compares as false.
    /// </summary>
    static bool Served() => Body("Ball(Clone)")?.velocity.y > 0;

    static void WinLevel()
    {
        // Each pass waits for a serve, scores a goal and waits 2.1 s, past the two-second serve
        // delay the level test shows. This repeats until Next appears, so it works for any goal
        // count.
        while (!Active("Next"))
        {
            Play(Served, 5);
            Host.Hit("Ball(Clone)", "Goal");
            Host.Wait(2.1f);
        }
    }

    /// <summary>
    /// No strokes are drawn, so the ball keeps falling until the title reads GameOver.
    /// </summary>
    static void LoseLevel() => Play(() => Get<Text>("Title").text == "GameOver", 30);

    [Fact]
    public void Menu_FirstRunOpensTutorial_LaterTheMenu_PanelsOpenAndClose_QuitKeepsSaves()
    {
        // Fresh save: Start loads the tutorial scene.
        Host.Click("Start");
        Assert.Equal(4, Engine.LoadedScene);
        // The tutorial run stored First, so after a restart Start opens the menu panel.
        Restart();
        Host.Click("Start");
        Assert.True(Active("PanelMenu") && !Active("PanelStart"));
        Host.Click("Levels");
        Assert.True(Active("PanelSelect") && Active("Back") && !Active("PanelMenu"));
        Host.Click("Back");
        Assert.True(Active("PanelMenu") && !Active("PanelSelect") && !Active("Back"));
        Host.Click("Computer");
        Assert.True(Active("PanelIA") && !Active("PanelMenu"));
        Host.Click("Back");
        Assert.True(Active("PanelMenu") && !Active("PanelIA"));
        Host.Click("TwoPlayers");
        // Home from the two-player match comes back to the menu panel, not the start panel.
        Host.Click("Home");
        Assert.True(Active("PanelMenu") && !Active("PanelStart"));
        Host.Click("Quit");
        Assert.True(Application.quitRequested);
        // Quit saved the prefs. Each line is the typed key, a tab, then the value.
        Assert.Contains("int First\t1", File.ReadAllText(prefs));
    }

    [Fact]
    public void Sound_ButtonMutesAndUnmutesTheMusic_FadesTheIcon_ChoiceKeptAcrossRuns()
    {
        Menu();
        Host.Click("Sound");
        var ui = Get<UiManager>("UiManager");
        // -80 on the exposed Music parameter is the muted level, and alpha 0.3 is the faded icon.
        Assert.True(ui.MyMixer.GetFloat("Music", out float music) && music == -80 && ui.SoundImg.color.a == 0.3f);
        Restart();
        ui = Get<UiManager>("UiManager");
        // The saved choice is applied again on a new run before any click.
        Assert.True(ui.MyMixer.GetFloat("Music", out music) && music == -80 && ui.SoundImg.color.a == 0.3f);
        Host.Click("Start");
        Host.Click("Sound");
        // Unmuting puts Music back to 0 and the icon back to full alpha.
        Assert.True(ui.MyMixer.GetFloat("Music", out music) && music == 0 && ui.SoundImg.color.a == 1);
    }

    [Fact]
    public void Progress_WinKeepsStarsAndUnlocksTheNext_LossUnlocksNothing_SavedAcrossRuns()
    {
        // Host.Start already wrote the default progress to the file: level 1 open, level 12
        // locked.
        Assert.Contains("int 1\t0", File.ReadAllText(prefs));
        Assert.Contains("int 12\t-1", File.ReadAllText(prefs));
        Menu();
        Host.Click("Levels");
        // A locked level's button refuses the click and throws.
        Assert.Throws<InvalidOperationException>(() => Host.Click("Level2"));
        Host.Click("Level1");
        WinLevel();
        Host.Click("Home");
        var levels = LevelManager.Instance.MyLevels;
        // Winning level 1 with no life lost gives 3 stars and opens level 2 at 0. Level 3 stays at
        // -1.
        Assert.Equal(new[] { 3, 0, -1 }, levels.Take(3).Select(l => l.NbrStars));
        Assert.True(levels[0].Stars.GetChild(2).GetChild(0).gameObject.activeSelf && !levels[1].LockedImg.activeSelf);
        Host.Click("Levels");
        Host.Click("Level2");
        LoseLevel();
        Host.Click("Home");
        // Losing level 2 changes neither the stars nor the locks, and the restart reads the same
        // values back.
        Assert.Equal(new[] { 3, 0, -1 }, LevelManager.Instance.MyLevels.Take(3).Select(l => l.NbrStars));
        Restart();
        Assert.Equal(new[] { 3, 0, -1 }, LevelManager.Instance.MyLevels.Take(3).Select(l => l.NbrStars));
    }

    [Fact]
    public void Level_SettingsReachTheGame_ServeAfterTwoSeconds_LifeLost_GoalsWin_NextAndHome()
    {
        Menu();
        Host.Click("Levels");
        Host.Click("Level1");
        var game = GameManager.Instance;
        // Level 1 settings: 3 lives, 2 goals to win, 65 s, and a goal counter starting at 0/2.
        Assert.Equal((3, 2, 65f, "0/2"), (game.Life, game.MaxGoal, game.TimeGame, game.GoalTxt.text));
        Assert.Equal(3, game.LifeParent.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.False(ObstacleManager.Instance.IsActive);
        // The serve comes between 1.9 and 2.1 s after the level opens.
        Host.Wait(1.9f);
        Assert.False(Served());
        Host.Wait(0.2f);
        Assert.True(Served());
        // 65 s less about 2.1 s elapsed (62.9) is shown as 63.
        Assert.Equal("63", game.TimeTxt.text);
        // With no strokes the ball falls and a life goes, which darkens the inner image of the
        // third life icon.
        Play(() => game.Life == 2, 5);
        Assert.False(game.LifeParent.GetChild(2).GetChild(0).gameObject.activeSelf);
        Host.Wait(2.1f);
        // After 2.1 s a new ball is in play and the title is cleared.
        Assert.True(game.CurrentBall && Get<Text>("Title").text == "");
        WinLevel();
        Host.Wait(1.5f);
        Assert.Equal("Winner", Get<Text>("Title").text);
        // Winning with one life lost shows Winner and two lit stars.
        Assert.Equal(2, Engine.Find("Stars").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Host.Click("Next");
        // Next goes to scene 3 for the following level, which turns obstacles on.
        Assert.Equal((3, 1), (Engine.LoadedScene, SceneComunicator.Instance.NumLevelWin));
        Assert.True(ObstacleManager.Instance.IsActive);
        Host.Click("Home");
        Assert.Equal(0, Engine.LoadedScene);
    }

    [Fact]
    public void Stars_OneForAWin_OneForNoLifeLost_OneForOverHalfTheTime_TimeOutEndsTheLevel()
    {
        Menu();
        Host.Click("Levels");
        Host.Click("Level1");
        var game = GameManager.Instance;
        // Count is set just over half of TimeGame (32.5 + 1 = 33.5) with all lives left, so all
        // three stars are earned. Losing a life leaves 2, and exactly half (32.5) leaves only the
        // win star.
        game.Count = game.TimeGame / 2 + 1;
        Assert.Equal(3, game.GetStars());
        game.Life--;
        Assert.Equal(2, game.GetStars());
        game.Count = game.TimeGame / 2;
        Assert.Equal(1, game.GetStars());
        // 0.01 s left runs out within 0.1 s of frames, ending the level and removing the ball.
        game.Count = 0.01f;
        Host.Wait(0.1f);
        Assert.Equal("GameOver", Get<Text>("Title").text);
        Assert.False(game.CurrentBall);
    }

    [Fact]
    public void LevelWin_KeepsTheBestStars_UnlocksOnlyALockedNext_ZeroStarResultsAreSkipped()
    {
        Menu();
        var levels = LevelManager.Instance.MyLevels;
        // Level 2 preset to 2 stars. Win(3) then Win(1) on level 1 keeps 3 and leaves level 2 at
        // 2, since only a locked next level is opened. Win(1) on level 3 opens level 4 at 0, and
        // level 5 stays -1.
        levels[1].NbrStars = 2;
        levels[0].Win(3);
        levels[0].Win(1);
        levels[2].Win(1);
        Assert.Equal(new[] { 3, 2, 1, 0, -1 }, levels.Take(5).Select(l => l.NbrStars));
        // The queued play is taken when the menu scene loads again. Level 6 stays locked and the
        // queue ends empty.
        SceneComunicator.Instance.AddLevelPlay(5);
        Host.Click("TwoPlayers");
        Host.Click("Home");
        Assert.Equal(-1, LevelManager.Instance.MyLevels[5].NbrStars);
        Assert.Empty(SceneComunicator.Instance.MylevelPlay);
    }

    [Fact]
    public void Obstacles_SpawnAtAnEdgeWithAWarning_SetOffAfterTwoSeconds_GoWhenTheRoundEnds()
    {
        Unlock(6);
        Host.Click("Level6");
        var types = new[] { "Needle", "Wood", "Mine", "Rocket", "Bird" };
        // The first live clone of any obstacle type, or null.
        GameObject Spawned() => types.Select(t => Engine.Find(t + "(Clone)")).FirstOrDefault(g => g);
        Play(() => Spawned(), 6, "Ball(Clone)");
        var obstacle = Spawned();
        var warning = Engine.Find("WarningLeft(Clone)") ?? Engine.Find("WarningRight(Clone)");
        // The warning is at the screen edge on the obstacle's side, in pixels: 0 on the left, 1080
        // on the right.
        Assert.Equal(obstacle.transform.position.x < 0 ? 0 : 1080, warning.transform.position.x);
        // Obstacles appear at x = ±3.2 world units.
        Assert.Equal(3.2f, Math.Abs(obstacle.transform.position.x), 3);
        var body = obstacle.GetComponent<Rigidbody2D>();
        float spawned = Time.time;
        // Set off means its x velocity points toward the centre, opposite in sign to its x
        // position. This must happen 2 to 2.1 s after spawning.
        Play(() => body.velocity.x * obstacle.transform.position.x < 0, 2.2f, "Ball(Clone)");
        Assert.InRange(Time.time - spawned, 2, 2.1f);
        Play(() => Active("WarningLeft(Clone)") || Active("WarningRight(Clone)"), 4, "Ball(Clone)");
        Host.Hit("Ball(Clone)", "Goal");
        Host.Wait(0.1f);
        // After a goal, the spawned obstacle, any later one and both warnings are gone within 0.1
        // s.
        Assert.False(obstacle || Spawned() || Active("WarningLeft(Clone)") || Active("WarningRight(Clone)"));
    }

    [Fact]
    public void Obstacles_EachActsOnTheBall_EachSetsOffAsFastAtAnyFrameRate()
    {
        Unlock(6);
        Host.Click("Level6");
        var manager = ObstacleManager.Instance;
        var game = GameManager.Instance;
        foreach (var prefab in new[] { manager.Needle, manager.Wood, manager.Mine, manager.Rocket, manager.Bird })
        {
            Play(Served, 5, "Ball(Clone)");
            var speeds = new List<float>();
            // Each prefab is launched at 30 and at 120 frames a second, and the speed it sets off
            // with must match.
            foreach (float frame in new[] { 1 / 30f, 1 / 120f })
            {
                Time.deltaTime = frame;
                var launched = UnityEngine.Object.Instantiate(prefab, Vector2.zero, Quaternion.identity).GetComponent<Rigidbody2D>();
                Play(() => launched.velocity.x != 0, 5, "Ball(Clone)");
                speeds.Add(launched.velocity.x);
            }
            // Put back the default step so the later frames and tests run at 60.
            Time.deltaTime = 1 / 60f;
            Assert.Equal(speeds[0], speeds[1]);
            var ball = game.CurrentBall;
            int life = game.Life;
            var obstacle = UnityEngine.Object.Instantiate(prefab, Vector2.zero, Quaternion.identity);
            // The ball is made to touch a fresh obstacle, which is destroyed. Needle plays
            // ScaleDown on the ball, Mine darkens both ball and background, and Rocket and Bird
            // cost one life.
            Host.Hit(ball, obstacle);
            Assert.False(obstacle);
            if (prefab == manager.Needle)
                Assert.Equal("ScaleDown", ball.GetComponent<Animation>().lastPlayed);
            if (prefab == manager.Wood)
                Assert.True(Active("MiniWood(Clone)"));
            if (prefab == manager.Mine)
                Assert.Equal(("BlackColor", "BlackColor"), (ball.GetComponent<Animation>().lastPlayed, game.BackGround.lastPlayed));
            Assert.Equal(prefab == manager.Rocket || prefab == manager.Bird ? life - 1 : life, game.Life);
            // A MiniWood is present after Wood and Mine and absent after the others.
            Assert.Equal(prefab == manager.Wood || prefab == manager.Mine, Active("MiniWood(Clone)"));
        }
    }

    [Fact]
    public void Obstacles_EachEnabledTypeOnceBeforeTheListRefills()
    {
        Unlock(6);
        Host.Click("Level6");
        var manager = ObstacleManager.Instance;
        for (int i = 0; i < 5; i++)
            manager.CreateObstacle();
        foreach (var type in new[] { "Needle", "Wood", "Mine", "Rocket", "Bird" })
            Assert.Single(Engine.Roots, g => g.name == type + "(Clone)");
        Assert.Equal(5, manager.Obstacles.Count);
    }

    [Fact]
    public void Drawing_StrokeStopsAtItsLimit_NoPointTwice_SolidForOneSecond_ColourByHalf()
    {
        Menu();
        Host.Click("TwoPlayers");
        var draw = Get<DrawLine>("DrawLine");
        // A press in the lower half (y 400 of 1920) starts a blue line. Later, a press at 1500 in
        // the upper half starts a red one.
        Host.Touch(540, 400, true, false);
        var line = Engine.Find("Line");
        Assert.Equal(new Color(0, 0, 1), line.GetComponent<LineRenderer>().startColor);
        // Holding still at the pressed spot adds only one point.
        Host.Touch(540, 400, false, false);
        Assert.Equal(1, line.transform.childCount);
        Host.Touch(640, 400, false, false);
        Host.Touch(900, 400, false, false);
        Host.Touch(950, 400, false, false);
        // Moving to 640 and 900 adds points, but 950 adds none once the stroke reaches its limit,
        // so three children remain.
        Assert.Equal(3, line.transform.childCount);
        Assert.Equal("Collider", line.transform.GetChild(2).name);
        Host.Touch(950, 400, false, true);
        Host.Wait(1);
        // One second after release the stroke's colliders and its LineRenderer are gone.
        Assert.True(line.transform.childCount == 0 && line.GetComponent<LineRenderer>() == null);
        Host.Touch(540, 1500, true, false);
        // The new stroke is the second child of DrawLine.
        Assert.Equal(new Color(1, 0, 0), draw.transform.GetChild(1).GetComponent<LineRenderer>().startColor);
    }

    [Fact]
    public void TwoPlayers_ServeUpOrDown_EdgesScore_FirstToFiveWins_RestartAndHome()
    {
        Menu();
        Host.Click("TwoPlayers");
        var match = Get<MultiPlayerManager>("MultiPlayerManager");
        Host.Wait(2.1f);
        float served = Body("Ball").velocity.y;
        // The serve is 6 units a second, either up or down.
        Assert.Equal(6, Math.Abs(served), 3);
        Play(() => match.BlueScore + match.RedScore == 1, 2);
        // An upward serve that no one returns ends as Blue's point, and a downward one as Red's.
        Assert.Equal(served > 0 ? "1" : "0", match.BlueScoreTxt.text);
        Play(() => match.PanelGameOver.lastPlayed != null, 60);
        // Exactly one side reaches 5 points.
        Assert.True(match.BlueScore == 5 ^ match.RedScore == 5);
        Assert.True((match.BlueScore == 5 ? match.BlueTxt : match.RedTxt).activeSelf);
        Assert.Equal(match.BlueScore + " : " + match.RedScore, match.ScoreTxt.text);
        Host.Click("Restart");
        // Restart reloads the match with a fresh manager at 0.
        Assert.Equal(0, Get<MultiPlayerManager>("MultiPlayerManager").BlueScore);
        Host.Click("Home");
        Assert.Equal(0, Engine.LoadedScene);
    }

    [Fact]
    public void Match_PastTheTopScoresForBlue_PastTheBottomForRed_EndsOnlyAtMaxScore()
    {
        Menu();
        Host.Click("TwoPlayers");
        var match = Get<MultiPlayerManager>("MultiPlayerManager");
        // Past the top (y 6) is Blue's point and past the bottom (y -6) is Red's. Waiting 3 s lets
        // the round start again between the two.
        match.Ball.position = new Vector3(0, 6);
        Engine.Frame();
        Assert.Equal(("1", "0"), (match.BlueScoreTxt.text, match.RedScoreTxt.text));
        Host.Wait(3);
        match.Ball.position = new Vector3(0, -6);
        Engine.Frame();
        Assert.Equal(("1", "1"), (match.BlueScoreTxt.text, match.RedScoreTxt.text));
        match.BlueScore = 4;
        match.CheckScore("blue");
        // At 4 the match goes on and the goal motion plays instead of the winner text.
        Assert.True(!match.BlueTxt.activeSelf && match.GoalMotion.gameObject.activeSelf);
        match.RedScore = 5;
        match.CheckScore("red");
        Assert.True(match.RedTxt.activeSelf);
        // At 5 Red wins, and the score text reads blue : red.
        Assert.Equal("4 : 5", match.ScoreTxt.text);
    }

    [Fact]
    public void Computer_HardAnswersEachReturnWithALineOnTheBall_MatchPlaysThrough_Restart()
    {
        Menu();
        Host.Click("Computer");
        Host.Click("Hard");
        Assert.Equal(2, Engine.LoadedScene);
        var ball = Engine.Find("Ball");
        Assert.True(ball.GetComponent<LineRendererAI>().hard);
        var match = Get<MultiPlayerManager>("MultiPlayerManager");
        var body = ball.GetComponent<Rigidbody2D>();
        int answers = 0, returns = 0;
        Play(() =>
        {
            var line = Engine.Find("SubCollider");
            // Whenever the computer's line exists and a rising ball reaches it, the line must sit
            // under the ball's x in hard mode. Then the two are made to touch.
            if (line && body.velocity.y > 0 && ball.transform.position.y >= line.transform.position.y - 0.1f)
            {
                Assert.Equal(ball.transform.position.x, line.transform.position.x, 3);
                Host.Hit(ball, line);
                answers++;
            }
            // The player returns only twice, each time after a computer answer, so the match then
            // runs down to game over.
            if (answers > returns && returns < 2 && body.velocity.y < 0 && ball.transform.position.y < -3)
            {
                Bounce("Ball");
                returns++;
            }
            return match.PanelGameOver.lastPlayed != null;
        }, 60);
        Assert.True(answers >= 2);
        Host.Click("Restart");
        Assert.Equal(2, Engine.LoadedScene);
    }

    [Fact]
    public void ComputerLine_OncePerReturn_NotRearmedByItsOwnLine_EasyCanLetTheBallPass()
    {
        Menu();
        Host.Click("Computer");
        Host.Click("Easy");
        var ball = Engine.Find("Ball");
        ball.transform.position = new Vector3(0, 2);
        // A ball at y = 2 makes the computer draw. Half a second later there is still only one
        // Line.
        Engine.Frame();
        var line = Engine.Find("SubCollider");
        Host.Wait(0.5f);
        Assert.Single(Engine.Roots, g => g.name == "Line");
        Host.Hit(ball, line);
        // Touching its own line clears ballGoesUp.
        Assert.False(LineRendererAI.ballGoesUp);
        Bounce("Ball");
        // After the player's stroke there are two objects named Line.
        Assert.Equal(2, Engine.Roots.Count(g => g.name == "Line"));
        var shifts = new List<float>();
        for (int i = 0; i < 30; i++)
        {
            LineRendererAI.ballGoesUp = true;
            Engine.Frame();
            shifts.Add(Math.Abs(Engine.Roots.Last(g => g.name == "Line").transform.GetChild(0).position.x - ball.transform.position.x));
        }
        // Forcing ballGoesUp for 30 frames in easy mode, at least one line starts more than 0.75
        // units from the ball in x.
        Assert.Contains(shifts, s => s > 0.75f);
    }

    [Fact]
    public void Tutorial_NextHoldForGoodJob_KeepTheBallUpTenSeconds_AFallRestartsTheCount_Home()
    {
        Host.Click("Start");
        Host.Click("Next");
        Assert.True(Active("PanelStep02"));
        Host.Touch(540, 500, true, false);
        Host.Wait(0.2f);
        Host.Touch(540, 500, false, true);
        Host.Wait(0.3f);
        // A 0.2 s hold then release is too short to show Next, while a 0.4 s hold shows it. Half a
        // second later the message reads Good job.
        Assert.False(Active("Next"));
        Host.Touch(540, 500, true, false);
        Host.Wait(0.4f);
        Assert.True(Active("Next"));
        Host.Wait(0.5f);
        Assert.Equal("Good job", Get<Text>("Message").text);
        Host.Click("Next");
        var step = Get<Step03>("Step03");
        Play(() => step.StartCount, 2.1f);
        Play(() => !step.StartCount, 3);
        // The count starts about 2 s in. With no strokes the ball falls and the count is reset to
        // 10 on screen and 0 inside.
        Assert.Equal(("10", 0f), (step.TimeTxt.text, step.Count));
        Play(() => Active("Home"), 15, "Ball");
        // Kept up by strokes, Home appears once Count passes 10.
        Assert.True(step.Count > 10);
        Host.Click("Home");
        Assert.Equal(0, Engine.LoadedScene);
    }

    [Fact]
    public void TutorialSkip_EndsTheFirstTwoSteps_LeavesFromTheThird()
    {
        Host.Click("Start");
        Host.Click("Skip");
        Assert.True(Active("PanelStep02") && !Active("PanelStep01"));
        Host.Click("Skip");
        Assert.True(Active("PanelStep03") && !Active("PanelStep02"));
        Host.Click("Skip");
        // Skip moves from step 1 to 2 to 3, then from step 3 leaves for scene 0.
        Assert.Equal(0, Engine.LoadedScene);
    }

    [Fact]
    public void Ads_ShownAfterEverySecondFinishedMatch()
    {
        Menu();
        // The counter is static and outlives tests, so only its change is checked.
        int shown = Monetization.shown;
        Host.Click("Levels");
        Host.Click("Level1");
        LoseLevel();
        Assert.Equal(shown, Monetization.shown);
        Host.Click("Home");
        Host.Click("Levels");
        Host.Click("Level1");
        LoseLevel();
        // Only the second finished level shows an ad.
        Assert.Equal(shown + 1, Monetization.shown);
    }

    [Fact]
    public void SoundsAndEffects_EventsPlayTheirSound_EffectsFadeTurnAndVary_ObjectsWrap()
    {
        Menu();
        var sound = SceneComunicator.Instance;
        // The menu plays clip 6, and a goal switches to clip 4.
        Assert.Same(sound.Clips[6], sound.MyAudio.clip);
        Host.Click("Levels");
        Host.Click("Level1");
        Play(Served, 3);
        Host.Hit("Ball(Clone)", "Goal");
        Assert.Same(sound.Clips[4], sound.MyAudio.clip);
        var fx = Engine.Find("FxGoal(Clone)");
        Assert.True(fx.GetComponent<Light>().intensity < 1);
        Assert.NotEqual(0, fx.transform.rotation.eulerAngles.z);
        // The goal effect starts dimmed, turned and at a varied pitch. Its Light is gone after
        // 0.25 s.
        Assert.NotEqual(1, fx.GetComponent<AudioSource>().pitch);
        Host.Wait(0.25f);
        Assert.True(fx.GetComponent<Light>() == null);
        Play(Served, 5);
        var ball = Engine.Find("Ball(Clone)");
        ball.transform.position = new Vector3(3, 0);
        Engine.Frame();
        // In a level a ball at x = 3 wraps past -2.7 within one frame.
        Assert.True(ball.transform.position.x < -2.7f);
        Host.Click("Home");
        Host.Click("TwoPlayers");
        ball = Engine.Find("Ball");
        ball.transform.position = new Vector3(-3, 0);
        Engine.Frame();
        // In the two-player match a ball at x = -3 wraps to exactly 2.9.
        Assert.Equal(2.9f, ball.transform.position.x);
    }
}
