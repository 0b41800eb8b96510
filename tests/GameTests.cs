/*
 * Plays the game with xUnit through the host's level builders and Engine's frames. Each test
 * checks what was shown on screen, what was heard and which objects remain. Start reloads a level
 * with a fixed Random seed and runs two frames. The other helpers run frames through Program.Run,
 * turn seconds into frames, and teleport the hero onto objects so the next frame's trigger check
 * fires. Private fields and methods of the game's scripts are reached by reflection, and every
 * test relies on Engine.Load in Start to clear the previous test's static scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test loads a level with the host's builders and plays it with the host's frames.
public class GameTests {
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    // Runs the level's first two frames, so that the crowd made in the first has started; a calm level's crowd never stresses out and its spawner stops
    // after placing it, so no random death, fire or decoy disturbs the test.
    static void Start(int level, bool calm = true) {
        // Engine's Random is a System.Random seeded with 7, so placement and random picks repeat
        // from test to test as long as the calls come in the same order.
        UnityEngine.Random.seed = 7;
        Levels.Register();
        Engine.Load(level);
        Program.Run(null, 0, 2);
        if (calm) {
            foreach (Unit unit in Units()) {
                unit.m_DoNotStress = true;
            }
            // The spawner object holds one script, so the first MonoBehaviour is that spawner.
            // Once it is disabled, Engine sends it no more Update.
            GameObject.Find("Spawner").GetComponent<MonoBehaviour>().enabled = false;
        }
        Engine.Heard.Clear();
    }

    static void Wait(float seconds) {
        // Rounding instead of truncating keeps a quotient like 0.2 / 0.02, which float division
        // may put just under a whole number, from losing a frame. For example, 1.8 s gives 90
        // frames.
        Program.Run(null, 0, (int)Math.Round(seconds / Program.FrameTime));
    }

    static void Enter() {
        Program.Run("Enter", 1, 1);
        Program.Run(null, 0, 1);
    }

    static bool Shows(string text) {
        return Engine.Shown.Exists(shown => shown.text == text);
    }

    static List<Unit> Units() {
        return GameObject.FindGameObjectsWithTag("Unit").Select(go => go.GetComponent<Unit>()).ToList();
    }

    static GameObject Hero() {
        return GameObject.FindGameObjectWithTag("Hero");
    }

    static SafeZoneBehaviour SafeZone() {
        return GameObject.FindGameObjectWithTag("SafeZone").GetComponent<SafeZoneBehaviour>();
    }

    static void MoveHero(GameObject to, int frames = 1) {
        // Setting the position directly skips walking, and the frames that follow let the trigger
        // check see the new overlap.
        Hero().transform.position = to.transform.position;
        Program.Run(null, 0, frames);
    }

    static void Deliver(GameObject assignment) {
        MoveHero(assignment);
        MoveHero(SafeZone().gameObject, 2);
    }

    [Fact]
    public void Title_EnterBlowsUpAUnitAndLevelOneFollows() {
        Start(0);
        Assert.True(Shows("[Logo]") && Shows("INSERT COIN"));

        Enter();
        Program.Run(null, 0, 1);
        Assert.NotNull(GameObject.Find("HeadExplosion(Clone)"));
        Assert.Contains("Scream", Engine.Heard);

        // The switch to level 1 falls within the last 0.2 s of these 2 s: after 90 frames the
        // title is still loaded, and 10 more frames load level 1.
        Wait(1.8f);
        Assert.Equal(0, Engine.Level);
        Wait(0.2f);
        Assert.Equal(1, Engine.Level);
        Assert.Matches(@"^\d+\.\d$", Engine.Shown[0].text);
        Assert.True(Shows(GameObject.Find("Interface").GetComponent<Interface>().m_MissionBriefing));
    }

    [Fact]
    public void Hero_WalksWhileAnArrowIsHeld() {
        Start(1);
        Hero hero = Hero().GetComponent<Hero>();
        Vector3 from = hero.transform.position;

        Program.Run("Horizontal", 1, 1);
        // One frame moves the hero its speed times 0.02 s. Facing +x, LookAt's angle is atan2(1,
        // 0) = pi/2, and half of that is pi/4, so y and w are both sin(pi/4), about 0.7071.
        Assert.Equal(from.x + hero.m_Speed * Program.FrameTime, hero.transform.position.x, 3);
        Assert.Equal(from.z, hero.transform.position.z);
        Assert.Equal(0.7071, hero.transform.rotation.y, 3);
        Assert.Equal(0.7071, hero.transform.rotation.w, 3);

        Program.Run("Horizontal", 1, 10);
        Assert.Equal(0.25f, hero.renderer.material.GetTextureOffset("_MainTex").x);
        Program.Run("Horizontal", 1, 11);
        Assert.Equal(0.5f, hero.renderer.material.GetTextureOffset("_MainTex").x);

        Vector3 stop = hero.transform.position;
        Program.Run(null, 0, 5);
        Assert.Equal(stop, hero.transform.position);
    }

    [Fact]
    public void Crowd_IsPlacedInTheSpawnersZonesAndWalks() {
        Start(1);
        Spawner_01 spawner = GameObject.Find("Spawner").GetComponent<Spawner_01>();
        // m_Zones is private. Each zone's rectangle uses x and width along world x, and y and
        // height along world z.
        List<Zone> zones = (List<Zone>)typeof(Spawner_01).GetField("m_Zones", Private).GetValue(spawner);
        List<Unit> units = Units();
        Assert.Equal(spawner.m_NrOfUnits, units.Count);
        foreach (Unit unit in units) {
            Vector3 at = unit.transform.position;
            Assert.Contains(zones, zone => zone.GetRectangle().x <= at.x && at.x <= zone.GetRectangle().x + zone.GetRectangle().width
                && zone.GetRectangle().y <= at.z && at.z <= zone.GetRectangle().y + zone.GetRectangle().height);
        }

        Vector3[] before = units.Select(unit => unit.transform.position).ToArray();
        Wait(0.5f);
        Assert.All(units, (unit, i) => Assert.NotEqual(before[i], unit.transform.position));
    }

    [Fact]
    public void Stress_ExplodingHeadDropsBleedsAndKillsTheHeroUnderIt() {
        Start(1);
        Unit unit = Units()[0];
        unit.m_IsMoving = false;
        unit.transform.position = Hero().transform.position;
        unit.m_StressMeter = 100;

        Program.Run(null, 0, 2);
        // Uses Object's == operator, which is true once Engine has taken the unit out.
        Assert.True(unit == null);
        GameObject head = GameObject.Find("HeadExplosion(Clone)");
        // The head starts at height 100. After 1.4 s (70 frames) it is at 4, and only then is the
        // hero gone.
        Assert.Equal(100, head.transform.position.y);
        Assert.NotNull(Hero());

        Wait(1.4f);
        Assert.Equal(4, head.transform.position.y);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Assert.Contains("Splat", Engine.Heard);
        Assert.Null(Hero());
        Assert.True(Shows("Congratiulations!"));
    }

    [Fact]
    public void Fire_SpreadsToATouchedUnitKillsTheHeroAndLeavesACorpse() {
        Start(1);
        Unit burning = Units()[0], touched = Units()[1];
        foreach (Unit unit in new[] { burning, touched }) {
            unit.m_IsMoving = false;
            unit.transform.position = Hero().transform.position;
        }

        burning.StartFire();
        Program.Run(null, 0, 1);
        Assert.True(touched.m_OnFire);
        Assert.Null(Hero());

        // The burning unit lasts past 4.9 s but is gone by 5.1 s, leaving a corpse clone.
        Wait(4.9f);
        Assert.False(burning == null);
        Wait(0.2f);
        Assert.True(burning == null);
        Assert.NotNull(GameObject.Find("BurningCorpse(Clone)"));
    }

    [Fact]
    public void Fire_LevelTwosSpawnerSetsAnyUnitAlightAndNoneOnceTheCrowdIsGone() {
        Start(2);
        Spawner_02 spawner = GameObject.Find("Spawner").GetComponent<Spawner_02>();
        MethodInfo burn = typeof(Spawner_02).GetMethod("BurnAUnit", Private);
        List<Unit> units = Units();
        // Leaves two units; the next frame takes the others out of the scene.
        foreach (Unit unit in units.Skip(2)) {
            UnityEngine.Object.Destroy(unit.gameObject);
        }
        Program.Run(null, 0, 1);
        // With the seeded Random, ten calls reach both remaining units.
        for (int i = 0; i < 10; i++) {
            burn.Invoke(spawner, null);
        }
        Assert.True(units[0].m_OnFire && units[1].m_OnFire);

        UnityEngine.Object.Destroy(units[0].gameObject);
        UnityEngine.Object.Destroy(units[1].gameObject);
        Program.Run(null, 0, 1);
        // Called with no units left. The test fails if this throws, since Invoke passes the
        // exception on.
        burn.Invoke(spawner, null);
    }

    [Fact]
    public void Decoy_PullsItsZonesCrowdThenLetsItGoAndExplodes() {
        Start(1);
        Spawner_01 spawner = GameObject.Find("Spawner").GetComponent<Spawner_01>();
        typeof(Spawner_01).GetMethod("SpawnHotChick", Private).Invoke(spawner, null);
        HotChick chick = GameObject.FindGameObjectWithTag("Chick").GetComponent<HotChick>();
        FieldInfo following = typeof(HotChick).GetField("m_FollowingUnits", Private);
        float spawned = Engine.LevelTime;

        Program.Run(null, 0, 2);
        List<Unit> followers = new List<Unit>((List<Unit>)following.GetValue(chick));
        Assert.NotEmpty(followers);
        Assert.All(followers, unit => Assert.Equal(100, unit.m_Speed));
        Assert.All(followers, unit => Assert.Equal(chick.transform.position, unit.m_Target));

        // This transform keeps its last position after the chick is taken out, so it can still be
        // read below.
        Transform stood = chick.transform;
        // The list is copied before each frame, so when the loop ends it holds the followers from
        // the chick's last frame alive.
        while (chick != null) {
            followers = new List<Unit>((List<Unit>)following.GetValue(chick));
            Program.Run(null, 0, 1);
        }
        // The taken-out chick's fields stay readable. Its life must be at least m_RunTimer and
        // less than 0.05 s longer.
        Assert.InRange(Engine.LevelTime - spawned, chick.m_RunTimer, chick.m_RunTimer + 0.05f);
        Assert.Contains("FemaleScream", Engine.Heard);
        Assert.NotNull(GameObject.Find("HeadExplosion(Clone)"));
        Assert.NotEmpty(followers);
        Assert.All(followers, unit => Assert.InRange(unit.m_Speed, 40, 79));
        Assert.All(followers, unit => Assert.NotEqual(stood.position, unit.m_Target));
    }

    [Fact]
    public void Assignments_AreCarriedOneAtATimeAndOpenTheDoorWhenAllAreDelivered() {
        Start(1);
        GameObject[] assignments = GameObject.FindGameObjectsWithTag("Assignment");

        // Picking up the first assignment removes it and plays the bonus sound.
        MoveHero(assignments[0]);
        Assert.True(assignments[0] == null);
        Assert.Contains("Bonus", Engine.Heard);
        MoveHero(assignments[1]);
        Assert.False(assignments[1] == null);

        MoveHero(SafeZone().gameObject, 2);
        Assert.True(Shows("Deliver 2 more assignments!"));
        Assert.NotNull(GameObject.Find("Door"));

        Deliver(assignments[1]);
        Deliver(assignments[2]);
        Program.Run(null, 0, 1);
        Assert.Null(GameObject.Find("Door"));
        Assert.True(Shows("Alright, end of the warmup. Make it to the exit!"));
    }

    [Theory]
    [InlineData(3, true, true)]
    [InlineData(3, false, false)]
    [InlineData(2, true, false)]
    public void Deadline_WaveSparesOnlyAHeroInTheSafeZoneWithEveryAssignmentDelivered(int delivered, bool inSafeZone, bool spared) {
        Start(1);
        GameObject[] assignments = GameObject.FindGameObjectsWithTag("Assignment");
        for (int i = 0; i < delivered; i++) {
            Deliver(assignments[i]);
        }
        if (!inSafeZone) {
            Hero().transform.position = new Vector3(0, 10, -45);
        }

        // Measured from the current level time, since Start and the deliveries already ran frames.
        // The wave is absent 0.1 s before the goal time and present 0.1 s after it.
        Wait(SafeZone().m_GoalTime - Engine.LevelTime - 0.1f);
        Assert.Null(GameObject.FindGameObjectWithTag("Deadline"));
        Wait(0.2f);
        Transform wave = GameObject.FindGameObjectWithTag("Deadline").transform;
        Assert.Contains("Deadline", Engine.Heard);
        float x = wave.position.x;
        Wait(1);
        // Over one second the wave moves 100 in x, checked to the nearest whole unit.
        Assert.Equal(x + 100, wave.position.x, 0);
        Assert.NotNull(Hero());

        // Checked once the wave has passed the hero, before the heads of the units it hit there drop.
        Wait(3.9f);
        Assert.InRange(wave.position.x, 20, 100);
        Assert.Equal(spared, Hero() != null);
    }

    [Fact]
    public void VendingMachine_StopsTheHeroAfterFiveSecondsThenKillsIt() {
        Start(1);
        MoveHero(GameObject.Find("VendingMachine"));
        Wait(4.9f);
        // On the machine, speed stays 100 through 4.9 s and drops to 0 by 5.1 s, and the hero is
        // gone by 5.7 s.
        Assert.Equal(100, Hero().GetComponent<Hero>().m_Speed);
        Wait(0.2f);
        Assert.Equal(0, Hero().GetComponent<Hero>().m_Speed);
        Wait(0.6f);
        Assert.Null(Hero());
        Assert.True(Shows("Congratiulations!"));
    }

    [Fact]
    public void Teleporter_LeadsFromLevelOneToLevelTwoAndThenToTheCredits() {
        Start(1);
        MoveHero(GameObject.Find("Teleporter"));
        // Level 1's teleporter loads level 2 at the end of the same frame in which the hero
        // reaches it.
        Assert.Equal(2, Engine.Level);
        Program.Run(null, 0, 1);
        Assert.NotNull(GameObject.Find("Spawner").GetComponent<Spawner_02>());

        MoveHero(GameObject.Find("Teleporter"));
        Assert.Equal(2, Engine.Level);
        Assert.True(Shows("Thanks for playing!"));
    }

    [Fact]
    public void Death_ShowsTheSecondsSurvivedAndEnterGoesToTheTitle() {
        Start(1);
        Wait(1);
        // Built before the death from the level time at that moment, so the count shown must stop
        // there.
        string survived = "You survived TELRINIA for " + Engine.LevelTime.ToString("#0.0") + " seconds!";
        Hero().GetComponent<Hero>().DestroyMe();
        Program.Run(null, 0, 1);
        Assert.True(Shows(survived));
        Wait(2);
        Assert.True(Shows(survived));

        Enter();
        Program.Run(null, 0, 1);
        Assert.Equal(0, Engine.Level);
        Assert.True(Shows("INSERT COIN"));
    }

    [Fact]
    public void Credits_ScrollUpAndStopAndEnterGoesToTheTitle() {
        Start(2);
        GameObject.Find("Interface").GetComponent<Interface>().SetMenuState((int)Interface.States.CREDITS);
        Wait(4);
        float y = Engine.Shown[0].rect.y;
        Assert.Equal("Thanks for playing!", Engine.Shown[0].text);
        Wait(2);
        Assert.True(Engine.Shown[0].rect.y < y);
        // The first label rises and stops between y 118 and 120, then stays put.
        Assert.InRange(Engine.Shown[0].rect.y, 118, 120);
        y = Engine.Shown[0].rect.y;
        Wait(1);
        Assert.Equal(y, Engine.Shown[0].rect.y);
        Enter();
        Assert.Equal(0, Engine.Level);

        Start(1);
        Enter();
        Assert.Equal(0, Engine.Level);
    }

    [Fact]
    public void Teacher_WalksFromCornerToCornerAroundTheSafeZone() {
        Start(1);
        Transform teacher = GameObject.Find("Teacher").transform;
        Vector3 zone = SafeZone().transform.position;
        Vector3[] corners = {
            zone + new Vector3(-30, 0, -30), zone + new Vector3(-30, 0, 30), zone + new Vector3(30, 0, 30), zone + new Vector3(30, 0, -30)
        };
        // The teacher is placed on corner 0, zone + (-30, 0, -30), so that corner already counts
        // as visited.
        List<int> visited = new List<int> { 0 };
        for (int frame = 0; frame < 400; frame++) {
            Program.Run(null, 0, 1);
            Vector3 at = teacher.position - zone;
            Assert.True(Math.Abs(Math.Abs(at.x) - 30) < 2 || Math.Abs(Math.Abs(at.z) - 30) < 2);
            int corner = Array.FindIndex(corners, c => Vector3.Distance(c, teacher.position) < 2);
            if (corner >= 0 && corner != visited[visited.Count - 1]) {
                visited.Add(corner);
            }
        }
        // In 400 frames (8 s), the first five corners reached go round the square once and back to
        // corner 0.
        Assert.Equal(new[] { 0, 1, 2, 3, 0 }, visited.Take(5));
    }
}
