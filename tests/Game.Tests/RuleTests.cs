/*
 * These tests pin down the finer rules the job scenarios rely on, using the same Play helpers and
 * the same 0.02 s frame clock. Each test loads a clean arena, sets fields or places objects
 * directly, then counts frames to bracket a timing or reads exact values back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void WaveLengthShrinksToItsFloor()
    {
        Play.Load();
        Countdown countdown = Play.Global<Countdown>();
        Play.Hold(1);
        // Ending the first wave restarts the timer at 30. At turn 25 the next wave is 20 long, the
        // floor.
        countdown.m_TimeLeft = 0.01f;
        Play.Hold(1);
        Assert.Equal(30, countdown.m_TimeLeft);
        countdown.m_Turn = 25;
        countdown.m_TimeLeft = 0.01f;
        Play.Hold(1);
        Assert.Equal(20, countdown.m_TimeLeft);
    }

    [Fact]
    public void HitCooldownRestartsOnEveryContact()
    {
        Play.Load();
        Play.Hold(50);
        HeroBehaviour hero = Play.Hero.GetComponent<HeroBehaviour>();
        // The second immediate hit is absorbed, and so is one 10 frames (0.2 s) later, leaving 19.
        // Sixteen frames (0.32 s) after that last contact, the fourth hit lands.
        hero.Hit();
        hero.Hit();
        Play.Hold(10);
        hero.Hit();
        Assert.Equal("HP: 19", Play.HP);
        Play.Hold(16);
        hero.Hit();
        Assert.Equal("HP: 18", Play.HP);
    }

    [Fact]
    public void EachEnemyDiesOnce()
    {
        Play.Load();
        Play.Hold(1);
        int deaths = 0;
        // A warrior and a dragon head are each hit twice past their health. Each raises one death
        // and one point.
        EnemyBehavior.OnDeathEvent += score => deaths++;
        EnemyBehavior warrior = Play.Warrior(5);
        warrior.Hit(30);
        warrior.Hit(30);
        DragonMovement dragon = Play.Spawn(Play.Global<EnemySpawner>().m_Dragon, new Vector3(0, 8, 0)).GetComponentInChildren<DragonMovement>();
        dragon.Hit(100);
        dragon.Hit(100);
        Assert.Equal(2, deaths);
        Assert.Equal(2, Play.Global<Countdown>().m_Score);
    }

    [Fact]
    public void PebbleHitsOnceAndGoesTwoSecondsAfterLanding()
    {
        // A pebble takes 1 from the nearer warrior and leaves the farther one at 20.
        Assert.Equal(new[] { 19f, 20f }, Play.ShootTwoWarriors("Slingshot"));

        PebbleProjectileBehavior pebble = Play.Spawn(Play.Weapon("Slingshot").m_Projectile, new Vector3(-8, 6, 0)).GetComponent<PebbleProjectileBehavior>();
        // Waits up to 100 frames for m_DestroyTime to stop being negative, which happens on
        // landing. The pebble lies below y 4.3, survives 95 frames (1.9 s) and is gone by 105 (2.1
        // s).
        for (int i = 0; i < 100 && pebble.m_DestroyTime < 0; i++)
        {
            Play.Hold(1);
        }
        Assert.True(pebble.transform.position.y < 4.3f);
        Play.Hold(95);
        Assert.True(pebble != null);
        Play.Hold(10);
        Assert.True(pebble == null);
    }

    [Fact]
    public void CrossbowBoltStopsAtTheFirstEnemy()
    {
        // The bolt takes 25 from the nearer warrior, leaves the farther at 20 and is removed.
        Assert.Equal(new[] { -5f, 20f }, Play.ShootTwoWarriors("Crossbow"));
        Assert.Empty(Play.Named("Bolt(Clone)"));
    }

    [Fact]
    public void FireworkFromTheHeroExplodesInsideTheLevelAfterItsHackTimerOrOnItsTimer()
    {
        // After 45 frames the firework has burst once inside |x| < 10.5, with its Boom playing.
        // Both warriors lose between 50 and 100, the nearer one more, and the hero loses one
        // point.
        float[] health = Play.ShootTwoWarriors("Firework Launcher", 45);
        GameObject explosion = Play.Named("Explosion(Clone)").Single();
        Assert.True(Mathf.Abs(explosion.transform.position.x) < 10.5f && Play.Named("Boom").Single().GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Play.Named("Firework(Clone)"));
        Assert.True(health[0] > 20 - 100 && health[0] < health[1] && health[1] < 20 - 50);
        Assert.Equal("HP: 19", Play.HP);
        Play.Hold(50);
        Assert.True(explosion == null);

        Vector3 at = new Vector3(-6, 1.125f, 0);
        FireworkProjectile rocket = Play.Spawn(Play.Weapon("Firework Launcher").m_Projectile, at).GetComponent<FireworkProjectile>();
        // With gravity off and the action timer negative, the rocket rests on a frozen warrior.
        // Thirty frames of contact set nothing off. Lifting the warrior 10 away for a frame and
        // putting it back does, so the renewed contact triggers it.
        rocket.m_GravityScale = 0;
        rocket.m_ActionTimer = -1;
        EnemyBehavior trigger = Play.Warrior(at.x, at.y);
        trigger.GetComponent<EnemyDumbMoveController>().FreezePlayer(true);
        Play.Hold(30);
        Assert.False(rocket.m_Exploded);
        trigger.transform.position += Vector3.up * 10;
        Play.Hold(1);
        trigger.transform.position = at;
        Play.Hold(1);
        Assert.True(rocket.m_Exploded);

        FireworkProjectile timed = Play.Spawn(Play.Weapon("Firework Launcher").m_Projectile, new Vector3(8, 8, 0)).GetComponent<FireworkProjectile>();
        // An action timer of 0.1 s runs out within 10 frames (0.2 s). The rocket is removed, and a
        // second Explosion clone exists.
        timed.m_ActionTimer = 0.1f;
        Play.Hold(10);
        Assert.True(timed == null && Play.Named("Explosion(Clone)").Count == 2);
    }

    [Fact]
    public void BoundsWrapAtEachEdge()
    {
        Play.Load();
        Play.Hold(1);
        foreach ((System.Func<Vector3, Vector3> clamp, float edge) in new (System.Func<Vector3, Vector3>, float)[] { (LevelBounds.Instance.ScreenClampPos, 11), (LevelBoundsEnemy.Instance.ScreenClampPos, 10.5f) })
        {
            // Half a unit past a side edge lands exactly on the opposite edge, so 11.5 becomes -11
            // for the hero. A point just inside both edges stays put.
            Assert.Equal(new Vector3(-edge, 5, 0), clamp(new Vector3(edge + 0.5f, 5, 0)));
            Assert.Equal(new Vector3(edge, 5, 0), clamp(new Vector3(-edge - 0.5f, 5, 0)));
            Assert.Equal(new Vector3(3, -11, 0), clamp(new Vector3(3, 11.5f, 0)));
            Assert.Equal(new Vector3(3, 11, 0), clamp(new Vector3(3, -11.5f, 0)));
            Assert.Equal(new Vector3(edge - 0.1f, -10.9f, 0), clamp(new Vector3(edge - 0.1f, -10.9f, 0)));
        }
    }

    [Fact]
    public void SpawnerAlternatesDirectionAndRefillsAFreedPlace()
    {
        Play.Load();
        Play.Global<EnemySpawner>().m_MaxEnemies = 2;
        List<GameObject> seen = new List<GameObject>();
        for (int i = 0; i < 900; i++)
        {
            Play.Hold(1);
            foreach (GameObject w in GameObject.FindGameObjectsWithTag("Enemy").Except(seen).ToArray())
            {
                seen.Add(w);
                // New enemies alternate direction: the 1st and 3rd go right, the 2nd left.
                Assert.Equal(seen.Count % 2 == 0, w.GetComponent<EnemyDumbMoveController>().m_Left);
            }
            // At frame 400 (8 s) both places are filled. Killing the first frees one, and by frame
            // 900 exactly one more enemy has come.
            if (i == 400)
            {
                Assert.Equal(2, seen.Count);
                seen[0].GetComponent<EnemyBehavior>().Hit(20);
            }
        }
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void PlatformDrawnRightToLeftKeepsItsCapsOnTheirSides()
    {
        Play.Load();
        Platform upper = Play.Named("Platform").Select(p => p.GetComponent<Platform>()).Single(p => p.StartPoint.x == -3);
        Transform[] tiles = upper.transform.Cast<Transform>().Where(t => t.gameObject.name != "Collider").ToArray();
        // The upper platform runs from x -3 leftward to -9. Its first child is the right cap at -3
        // and its last tile is the left cap at -9.
        Assert.Equal(new[] { "Tile Right(Clone)", "Tile Left(Clone)" }, new[] { tiles[0].gameObject.name, tiles.Last().gameObject.name });
        Assert.Equal(new[] { -3f, -9f }, new[] { tiles[0].position.x, tiles.Last().position.x });
    }

    [Fact]
    public void DragonSteersFirstOnEveryPass()
    {
        Play.Load();
        Play.Hold(50);
        DragonMovement head = Play.Spawn(Play.Global<EnemySpawner>().m_Dragon, new Vector3(0, 8, 0)).GetComponentInChildren<DragonMovement>();
        // With the head's overrides set, 110 frames give a heading. Twenty frames later the head
        // must have turned more than one degree.
        head.OverrideDistance = 100;
        head.OverrideTime = 1;
        Play.Hold(110);
        Vector3 heading = head.transform.forward;
        Play.Hold(20);
        Assert.True(Vector3.Angle(heading, head.transform.forward) > 1);
    }
}
