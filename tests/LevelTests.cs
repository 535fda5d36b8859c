/*
 * Checks level 0 through Host commands, the objects that Find reaches and the text gathered in
 * Log. The areas covered are carrying and delivering food, the target count and gold, enemy
 * patrol, trace and attack, HP bars and death, the pause and die panels, sound, the camera,
 * screen-space UI and notices. Each test starts on the menu that GameTest's constructor leaves,
 * and most enter the level with PlayLevel. Positions come from "move Player" commands and from
 * Place, which also writes an enemy's transform directly. Waits then let the game react before the
 * assertions read animator values, agent state, transforms or the log.
 */
using System.Linq;
using PlayerLogic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// These are the three enemies whose animators and agents LastHpBarKillsPlayer checks after the
    /// player dies. The names are used exactly as the scene has them.
    /// </summary>
    static readonly string[] Enemies = { "Chicken", "Duck", "Scorpoin" };

    /// <summary>
    /// Only whole lines count, after trimming. For example, Count("x\n x \nxy", "x") gives 2, so a
    /// message that appears inside a longer line does not add to the total.
    /// </summary>
    static int Count(string text, string part) => text.Split('\n').Count(l => l.Trim() == part);

    /// <summary>
    /// The bound is on the Euclidean distance, so the three axes share one tolerance. On failure
    /// the message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");

    /// <summary>Puts the enemy at a point facing +z, then the player at the given point.</summary>
    static void Place(string enemy, Vector3 at, Vector3 player)
    {
        var t = Find(enemy).transform;
        // Setting the enemy's position before moving the player means the enemy is already in
        // place when the move takes effect.
        t.position = at;
        // The identity rotation makes the enemy face +z. A player placed at a larger z is then in
        // front of it, and one at a smaller z is behind it, which the attack tests use.
        t.rotation = Quaternion.identity;
        Run($"move Player {player.x} {player.y} {player.z}");
    }

    /// <summary>Walks into the chicken's attack from a free spot and waits until the bar is gone.</summary>
    static void BeHit()
    {
        // The player first steps to (0,0,-3), so the later move to one unit in front of the
        // chicken always starts from the same spot.
        Run("move Player 0 0 -3");
        Place("Chicken", new Vector3(0, 0, 5), new Vector3(0, 0, 6));
        // EnemyAttackTakesLastHpBar shows that the bar still exists 0.2 s after the hit and is
        // gone by 1.2 s. That is why this waits 1.2 s.
        Run("wait 1.2");
    }

    static void PlayWithSkin(string skin)
    {
        // This returns to the menu through the pause panel and waits for it. The skin is stored
        // only after that, so the next level start reads the new value.
        Run("click PauseBt", "click BackMenu", "wait 0.1");
        PlayerPrefs.SetString("", skin);
        PlayLevel();
    }

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// This is the name of the material on the skinned mesh of the object called Mesh. The skin
    /// tests compare it.
    /// </summary>
    static string Material() => Find("Mesh").GetComponent<SkinnedMeshRenderer>().material.name;

    [Fact]
    public void LevelStartPlaysBgmShowsTargetSkinAndHpBars()
    {
        // With nothing stored, the player gets the antRed material and two HP bars. The 2 in the
        // target text is the TargetFoodAmount that the menu stores for level 0.
        PlayLevel();

        Assert.Contains("[Audio] bgm volume 0.6 loop", Log);
        Assert.Equal("剩余目标 :  2", Get<Text>("targetTxt").text);
        Assert.Equal("antRed", Material());
        Assert.Equal(2, Find("PlayerHpRoot").transform.childCount);
    }

    [Fact]
    public void LevelStartTakesEquippedSkinAndHpRank()
    {
        PlayerPrefs.SetString("", "yellow");
        PlayerPrefs.SetInt("PlayerHpRank", 3);
        PlayLevel();
        Assert.Equal("antYellow", Material());
        // Rank 0 gave two bars in the previous test, and rank 3 gives five.
        Assert.Equal(5, Find("PlayerHpRoot").transform.childCount);

        PlayWithSkin("black");
        Assert.Equal("antBlack", Material());

        PlayWithSkin("green");
        // A stored skin of "green" gives the same antRed material as having no skin stored at all.
        Assert.Equal("antRed", Material());
    }

    [Fact]
    public void PickBtCarriesFoodAndArrowPointsHome()
    {
        PlayLevel();
        Assert.False(Find("Dir").activeSelf);
        // The player passes the food at (3,0,0) but clicks PickBt from (0,0,-3), and nothing is
        // picked up. Picking up depends on where the player is at the moment of the click.
        Run("move Player 3 0 0", "move Player 0 0 -3", "click PickBt");
        Assert.Null(Find("Food1").transform.parent);

        Run("move Player 3 0 0", "click PickBt", "wait 0.1");

        var food = Find("Food1");
        // The first carried food goes under CollectPos1. Its physics is switched to kinematic and
        // trigger, and its light and ItemLogic are turned off.
        Assert.Equal(Find("CollectPos1").transform, food.transform.parent);
        Assert.True(food.GetComponent<Rigidbody>().isKinematic);
        Assert.True(food.GetComponent<BoxCollider>().isTrigger);
        Assert.False(food.GetComponent<Light>().enabled);
        Assert.False(food.GetComponent<ItemLogic>().enabled);
        var dir = Find("Dir").transform;
        Assert.True(dir.gameObject.activeSelf);
        var home = Find("HomePos").transform.position - dir.position;
        // Dropping the height leaves only the horizontal direction. Dir's forward must then point
        // at HomePos in the ground plane.
        home.y = 0;
        Near(home.normalized, dir.forward);
    }

    [Fact]
    public void FourthFoodDoesNotFit()
    {
        PlayLevel();

        // The foods are picked at (3,0,0), (-3,0,0), (0,0,3) and (3,0,3) in that order. The first
        // three fill CollectPos1 to 3.
        Run("move Player 3 0 0", "click PickBt", "move Player -3 0 0", "click PickBt",
            "move Player 0 0 3", "click PickBt", "move Player 3 0 3", "click PickBt");

        Assert.Equal(Find("CollectPos2").transform, Find("Food2").transform.parent);
        Assert.Equal(Find("CollectPos3").transform, Find("Food3").transform.parent);
        Assert.Contains("不能再背了，老哥！", Log);
        // The refused fourth food stays unparented, and its ItemLogic stays enabled.
        Assert.Null(Find("Food4").transform.parent);
        Assert.True(Find("Food4").GetComponent<ItemLogic>().enabled);
    }

    [Fact]
    public void DeliveringReachesTargetAndWins()
    {
        PlayLevel();
        Run("move Player 3 0 0", "click PickBt", "move Player -3 0 0", "click PickBt");

        // Reaching (0,0,-10) with two foods delivers both at once. Two whole message lines are
        // logged, the target count drops from 2 to 0, and Golds goes to 500.
        Run("move Player 0 0 -10");

        Assert.Equal(2, Count(Log, "食物+1"));
        Assert.Equal("剩余目标:0", Get<Text>("targetTxt").text);
        Assert.Equal(500, PlayerPrefs.GetInt("Golds"));
        Assert.DoesNotContain("[Android] ShowWin()", Log);
        // The win screen comes later than the delivery, but within 1.1 s. By then the delivered
        // food is destroyed and the arrow is hidden again.
        Run("wait 1.1");
        Assert.Contains("[Android] ShowWin()", Log);
        Assert.NotNull(Find("SuccessStateCanvas(Clone)"));
        Assert.Null(Find("Food1"));
        Assert.False(Find("Dir").activeSelf);
    }

    [Fact]
    public void TargetIsPaidOnlyOnce()
    {
        PlayLevel();
        Run("move Player 3 0 0", "click PickBt", "move Player -3 0 0", "click PickBt", "move Player 0 0 -10", "wait 1.5");

        // A third food delivered after the target is met takes the count from 0 to -1. Golds stays
        // at 500 and ShowWin is logged only once. The text here has no spaces around the colon,
        // unlike the text at level start.
        Run("move Player 0 0 3", "click PickBt", "move Player 0 0 -10", "wait 1.5");

        Assert.Equal("剩余目标:-1", Get<Text>("targetTxt").text);
        Assert.Equal(500, PlayerPrefs.GetInt("Golds"));
        Assert.Equal(1, Count(Log, "[Android] ShowWin()"));
    }

    [Fact]
    public void EnemyAttackTakesLastHpBar()
    {
        PlayLevel();
        var root = Find("PlayerHpRoot").transform;
        var first = root.GetChild(0).gameObject;
        // The last bar is child 1. Its anchoredPosition.x moving within 0.2 s shows that this is
        // the bar being shaken.
        var last = (RectTransform)root.GetChild(1);
        var start = last.anchoredPosition;

        // The player stands one unit in front of the chicken, which is inside attack range.
        Place("Chicken", new Vector3(0, 0, 5), new Vector3(0, 0, 6));
        Run("wait 0.2");

        Assert.NotEqual(start.x, last.anchoredPosition.x);
        Assert.True(Get<Animator>("Player").GetBool("BeHurt"));
        Assert.Equal(2, root.childCount);
        Run("wait 1");
        // Between 0.2 s and 1.2 s after the hit, the last bar is removed and the first bar is
        // kept.
        Assert.Equal(1, root.childCount);
        Assert.Equal(first, root.GetChild(0).gameObject);
        Assert.DoesNotContain("[Android] ShowLose()", Log);
    }

    [Fact]
    public void SecondEnemyHitBeforeTheFirstBarIsGoneTakesTheNextBar()
    {
        PlayLevel();
        Place("Chicken", new Vector3(0, 0, 5), new Vector3(0, 0, 6));
        // The player leaves right after the chicken's hit. The duck at (5,0,-5) then hits from one
        // unit away before the first bar is removed, so both bars go and ShowLose is logged.
        Run("move Player 0 0 -3");
        Place("Duck", new Vector3(5, 0, -5), new Vector3(5, 0, -4));
        Run("wait 1.2");

        Assert.Equal(0, Find("PlayerHpRoot").transform.childCount);
        Assert.Contains("[Android] ShowLose()", Log);
    }

    [Fact]
    public void LastHpBarKillsPlayer()
    {
        PlayLevel();
        BeHit();
        // After one hit the log has no such line. The same line appears when the menu's upgrade
        // panel opens.
        Assert.DoesNotContain("[MiliPay] 100: unpaid", Log);

        BeHit();

        Assert.Contains("[MiliPay] 100: unpaid", Log);
        Assert.Contains("[Android] ShowLose()", Log);
        Assert.True(Get<Animator>("Player").GetBool("Die"));
        // On death every enemy goes back to EnemyState 0 and its agent is stopped.
        Assert.All(Enemies, e => Assert.Equal(0, Get<Animator>(e).GetInteger("EnemyState")));
        Assert.All(Enemies, e => Assert.True(Get<NavMeshAgent>(e).isStopped));
        Assert.Null(Find("DieStateCanvas(Clone)"));
        Run("wait 1");
        // The die panel appears between 0 s and 1 s after death. By 2.6 s its background is black
        // at 0.8 alpha.
        Assert.NotNull(Find("DieStateCanvas(Clone)"));
        Run("wait 1.6");
        var bg = Get<Image>("DieBg").color;
        Assert.Equal((0f, 0f, 0f), (bg.r, bg.g, bg.b));
        Assert.Equal(0.8f, bg.a, 3);

        Run("click DieStateCanvas(Clone)/BackMenu", "wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void DiePanelRestartsLevel()
    {
        PlayLevel();
        BeHit();
        BeHit();

        Run("wait 1", "click DieStateCanvas(Clone)/Restart", "wait 0.1");

        // PlayLevel logs the scene load once and Restart logs it again, so a count of 2 shows the
        // level was loaded anew. The player has two bars again, and the chicken is in state 1, the
        // state it patrols in at the start.
        Assert.Equal(2, Count(Log, "[Scene] 0"));
        Assert.Equal(2, Find("PlayerHpRoot").transform.childCount);
        Assert.Equal(1, Get<Animator>("Chicken").GetInteger("EnemyState"));
    }

    [Fact]
    public void PauseFreezesAndSlidesPanelSoundMutes()
    {
        PlayLevel();
        var bg = (RectTransform)Find("PauseBg").transform;
        var chicken = Find("Chicken").transform.position;

        // The 1.1 s wait ends with timeScale at 0, yet the panel reaches x 0, so the slide runs
        // while scaled time is stopped. The chicken stays exactly where it was.
        Run("click PauseBt", "wait 1.1");
        Assert.Contains("[Android] ShowPause()", Log);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, bg.anchoredPosition.x, 1);
        Assert.Equal(chicken, Find("Chicken").transform.position);

        Run("click Resume", "wait 1.1");
        Assert.Equal(1, Time.timeScale);
        // Resume sets timeScale back to 1 and slides the panel out to -2500.
        Assert.Equal(-2500, bg.anchoredPosition.x, 1);

        Run("click SoundBt");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soff", Get<Image>("SoundBt").sprite.name);
        Run("click SoundBt");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("son", Get<Image>("SoundBt").sprite.name);

        // Sound is turned off, and then the level is left. Leaving resets timeScale to 1, and the
        // next level still shows the off sprite until SoundBt is clicked again.
        Run("click SoundBt", "click PauseBt", "click BackMenu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Scene);
        PlayLevel();
        Assert.Equal("soff", Get<Image>("SoundBt").sprite.name);
        Run("click SoundBt");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void EnemyTracesPlayerInSightAndPatrolsWhenLeft()
    {
        PlayLevel();
        var agent = Get<NavMeshAgent>("Chicken");
        // Select runs lazily, so the patrol positions are read only when Assert.Contains goes
        // through them.
        var patrol = new[] { "p1", "p2", "p3" }.Select(p => Find(p).transform.position);
        Assert.Equal(1, Get<Animator>("Chicken").GetInteger("EnemyState"));
        Assert.Contains(agent.destination, patrol);

        // With the chicken at z 10 facing +z and the player 3 units ahead, the chicken turns to
        // trace. Its agent heads for the player's position, it moves forward within 0.1 s, and
        // exactly one notice exists.
        Place("Chicken", new Vector3(0, 0, 10), new Vector3(0, 0, 13));
        Run("wait 0.1");

        Assert.Equal(2, Get<Animator>("Chicken").GetInteger("EnemyState"));
        Assert.False(agent.isStopped);
        Assert.Equal(new Vector3(0, 0, 13), agent.destination);
        Assert.True(Find("Chicken").transform.position.z > 10);
        Assert.Single(Engine.Objects, g => g.name == "TracePlayerNotice(Clone)");

        // Once the player leaves, the chicken goes back to state 1 and the notice is destroyed.
        Run("move Player 0 0 -3", "wait 0.1");
        Assert.Equal(1, Get<Animator>("Chicken").GetInteger("EnemyState"));
        Assert.Null(Find("TracePlayerNotice(Clone)"));
    }

    [Fact]
    public void EnemyAttacksWithinStoppingDistanceButNotOutOfRangeBehindWallOrOutOfView()
    {
        PlayLevel();

        // At one unit ahead the chicken attacks in state 3 with its agent stopped.
        Place("Chicken", new Vector3(0, 0, 10), new Vector3(0, 0, 11));
        Run("wait 0.1");
        Assert.Equal(3, Get<Animator>("Chicken").GetInteger("EnemyState"));
        Assert.True(Get<NavMeshAgent>("Chicken").isStopped);

        // The player moves away first and the test waits, so the chicken leaves the attack before
        // the next placement.
        Run("move Player 0 0 -3", "wait 0.1");
        // At 6 units ahead the chicken stays in state 1, while 3 units was close enough to trace.
        Place("Chicken", new Vector3(0, 0, 10), new Vector3(0, 0, 16));
        Run("wait 0.1");
        Assert.Equal(1, Get<Animator>("Chicken").GetInteger("EnemyState"));

        // Here the player is 4 units ahead of the chicken, and it neither traces nor shows a
        // notice.
        Place("Chicken", new Vector3(5, 0, -8), new Vector3(5, 0, -4));
        Run("wait 0.1");
        Assert.Equal(1, Get<Animator>("Chicken").GetInteger("EnemyState"));
        Assert.Null(Find("TracePlayerNotice(Clone)"));

        // The player stands 3 units behind the chicken, the same distance that caused a trace when
        // the player was in front, so the chicken's facing is what keeps it patrolling.
        Place("Chicken", new Vector3(0, 0, 10), new Vector3(0, 0, 7));
        Run("wait 0.1");
        Assert.Equal(1, Get<Animator>("Chicken").GetInteger("EnemyState"));
        Assert.Null(Find("TracePlayerNotice(Clone)"));
    }

    [Fact]
    public void CameraFollowsTurnsAndAvoidsWall()
    {
        PlayLevel();
        var cam = Find("Camera").transform;
        var focus = new Vector3(0, 0.1f, 0);
        // The camera starts 1 unit from the focus, 0.5 above it, and looks straight at it.
        Assert.Equal(1, Vector3.Distance(cam.position, focus), 2);
        Assert.Equal(0.5f, cam.position.y - focus.y, 2);
        Near((focus - cam.position).normalized, cam.forward);

        Run("move Player 5 0 -4", "wait 0.1");
        // Here the camera ends at most 0.75 behind the player in z, nearer than its usual distance
        // of 1.
        Assert.InRange(cam.position.z, -4.75f, -4f);

        Run("move Player 0 0 0", "wait 1");
        var behind = cam.position;
        Run("drag 60 0");
        // If the radius is still 1, a chord longer than 1 means the camera swung more than 60
        // degrees around the focus.
        Assert.True(Vector3.Distance(behind, cam.position) > 1);
        Run("drag 0 -60");
        Assert.Equal(0.707f, (cam.position - focus).normalized.y, 3);
        Run("drag 0 60");
        // Equal drags of 60 in opposite directions do not bring back the starting height of 0.5.
        // At least one of the two drags must therefore have stopped at a limit.
        Assert.Equal(-0.342f, (cam.position - focus).normalized.y, 3);
    }

    [Fact]
    public void UiFollowsTargetsAndNoticeFacesCamera()
    {
        PlayLevel();
        var cam = Camera.main;
        // The short wait lets the screen-space elements catch up with the move.
        Run("move Player 2 0 1", "wait 0.05");

        Assert.Equal(cam.transform.rotation, Find("HomeNotice").transform.rotation);
        var player = cam.WorldToScreenPoint(Find("Player").transform.position);
        // PlayerName sits 80 pixels above the player's screen point, and its z is 0.
        Near(new Vector3(player.x, player.y + 80, 0), Find("PlayerName").transform.position, 0.5f);
        var scorpoin = Find("Scorpoin").transform;
        scorpoin.position = new Vector3(2, 0, 10);
        Run("wait 0.02");
        var hp = Find("ScorpoinHp");
        var point = cam.WorldToScreenPoint(scorpoin.position);
        // The scorpion's bar follows its screen point at 60 pixels above it.
        Near(new Vector3(point.x, point.y + 60, 0), hp.transform.position, 0.5f);
        Assert.True(hp.activeSelf);

        scorpoin.position = new Vector3(60, 0, 1);
        Run("wait 0.02");
        // With the scorpion at (60,0,1) the bar is hidden.
        Assert.False(hp.activeSelf);
    }

    [Fact]
    public void LeavingMapIsLogged()
    {
        PlayLevel();

        Run("move Player 0 0 -20");

        Assert.Contains("调到地图外了", Log);
    }

    [Fact]
    public void NoticesShowAndClose()
    {
        // This runs on the menu, before any level. The sentence starts at scale 1, rises within
        // 0.5 s and its Noticer is gone by 2 s.
        var sentence = Find("Noticer/Sentence").transform;
        Assert.Equal("收集食物带回家", sentence.GetComponent<Text>().text);
        Assert.Equal(1f, sentence.localScale.x, 3);
        var y = sentence.position.y;
        Run("wait 0.5");
        Assert.True(sentence.position.y > y);
        Run("wait 1.5");
        Assert.Null(Find("Noticer"));
        Run("click OkBt");
        Assert.Null(Find("Popup"));

        PlayLevel();
        // After one food is delivered, the pop message's times count from the delivery. It is
        // fully opaque and above y 100 at 0.5 s, faded out by 1.4 s, back at y 0 by 2.5 s and
        // destroyed by 2.7 s.
        Run("move PopManager 0 500 0", "move Player 3 0 0", "click PickBt", "move Player 0 0 -10", "wait 0.5");
        var msg = Find("PopManager/Msg").GetComponent<Text>();
        Assert.Equal("食物+1", msg.text);
        Assert.Equal(1f, msg.color.a, 2);
        Assert.True(msg.rectTransform.anchoredPosition.y > 100);
        Run("wait 0.9");
        Assert.Equal(0f, msg.color.a, 2);
        Run("wait 1.1");
        Assert.Equal(0f, msg.rectTransform.anchoredPosition.y, 0);
        Run("wait 0.2");
        Assert.Null(Find("PopManager/Msg"));

        Run("click PauseBt", "click BackMenu", "wait 0.05");
        // The menu's notice shows its sentence at scale 1.4 within 0.05 s of returning, and
        // EnsureBt closes it.
        Assert.Equal(1.4f, Find("Noticer/Sentence").transform.localScale.x, 3);
        Run("click EnsureBt");
        Assert.Null(Find("Noticer"));
    }
}
