/*
 * Each test plays one scenario in the start's arena. It reloads a clean engine, holds input for
 * whole frames of 0.02 s, then checks positions, health, HUD text, named one-shot objects and
 * component state. Frame counts serve as the clock, so 50 frames make one second. Many tests first
 * hold 50 frames so the hero has settled before acting. Removal is checked by comparing a kept
 * reference with null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/jobs.md, in the start's arena.</summary>
public class JobTests
{
    [Fact]
    public void Job01_HeroWalksTurnsAndJumps()
    {
        // The 50 idle frames (1 s) let the hero settle, and landed is the reference height. Thirty
        // frames of right input must carry the hero over one unit and turn it to face +x. After
        // the jump, 140 idle frames (2.8 s) must bring it back within 0.1 of that height, on the
        // ground.
        Play.Load();
        Play.Hold(50);
        Transform hero = Play.Hero.transform;
        Vector3 landed = hero.position;
        Play.Hold(30, "Horizontal=1");
        Assert.True(hero.position.x > landed.x + 1 && hero.forward.x > 0.9f);
        // Ten frames of Jump raise the hero more than half a unit and leave exactly one live
        // JumpStart sound object.
        Play.Hold(10, "Jump");
        Assert.True(hero.position.y > landed.y + 0.5f);
        Assert.Single(Play.Named("JumpStart"));
        Play.Hold(140);
        Assert.True(Mathf.Abs(hero.position.y - landed.y) < 0.1f && hero.GetComponent<DefaultMovementMotor>()._bIsOnGround);
        Play.Hold(30, "Horizontal=-1");
        Assert.True(hero.forward.x < -0.9f);
    }

    [Fact]
    public void Job02_TwoDHeroIsPushedAndJumps()
    {
        Play.Load();
        Rigidbody2D body = Play.Named("Hero 2D")[0].GetComponent<Rigidbody2D>();
        Play.Hold(5, "Horizontal=-0.5");
        // Half-left input gives a horizontal speed of -5, so the 2D hero is pushed at 10 units per
        // second per unit of axis. Jump sets vertical speed to 20, both checked to three decimals.
        Assert.Equal(-5f, body.velocity.x, 3);
        Play.Hold(5, "Jump");
        Assert.Equal(20f, body.velocity.y, 3);
    }

    [Fact]
    public void Job03_CameraFollowsAndDanceZooms()
    {
        Play.Load();
        Play.Hold(50);
        Transform hero = Play.Hero.transform, camera = Camera.main.transform;
        // offset is the camera's distance from the settled hero, and after 60 frames of running it
        // must still hold within 0.2.
        Vector3 offset = camera.position - hero.position;
        Play.Hold(60, "Horizontal=1");
        Assert.True((camera.position - hero.position - offset).magnitude < 0.2f);
        float ground = hero.position.y;
        // Two seconds of Vertical input must narrow the field of view below 46 without moving the
        // hero off z 0 or off the ground. Two seconds of running then widen it past 59.5 and
        // restore the follow offset.
        Play.Hold(100, "Vertical=1");
        Assert.True(Camera.main.fieldOfView < 46);
        Assert.True(hero.position.z == 0 && Mathf.Abs(hero.position.y - ground) < 0.1f && hero.GetComponent<DefaultMovementMotor>()._bIsOnGround);
        Play.Hold(100, "Horizontal=-1");
        Assert.True(Camera.main.fieldOfView > 59.5f);
        Assert.True((camera.position - hero.position - offset).magnitude < 0.2f);
    }

    [Fact]
    public void Job04_LeavingOneSideEntersTheOther()
    {
        Play.Load();
        Play.Hold(50);
        // A warrior at x -10 walking left and a spear fired from x 10.5 both start at an edge.
        // After ten frames the spear is gone rather than wrapped. Ten more frames bring the
        // warrior out past x 8 on the right, grounded above y 1.
        EnemyBehavior warrior = Play.Warrior(-10, 1.2f, true);
        BaseProjectile spear = Play.Spawn(Play.Weapon("Spear Gun").m_Projectile, new Vector3(10.5f, 6, 0)).GetComponent<BaseProjectile>();
        spear.Fire();
        Play.Hold(10);
        Assert.True(spear == null);
        Play.Hold(10);
        Assert.True(warrior.transform.position.x > 8 && warrior.transform.position.y > 1 && warrior.GetComponent<DefaultMovementMotor>()._bIsOnGround);

        Transform hero = Play.Hero.transform;
        // At x 10.9 the hero is just inside its edge of 11 (see BoundsWrapAtEachEdge). Five frames
        // of running right must put it past -10.5 on the left, with the camera jumping along
        // within one unit.
        hero.position = new Vector3(10.9f, hero.position.y, 0);
        Play.Hold(5, "Horizontal=1");
        Assert.True(hero.position.x < -10.5f);
        Assert.True(Mathf.Abs(Camera.main.transform.position.x - hero.position.x) < 1);
    }

    [Fact]
    public void Job05_WavesCountDownAndScore()
    {
        Play.Load();
        System.Collections.Generic.List<int> levels = new System.Collections.Generic.List<int>();
        // The handler records each level index raised, and the first frame raises level 0.
        Countdown.OnLevelUpEvent += levels.Add;
        Countdown countdown = Play.Global<Countdown>();
        Play.Hold(1);
        Assert.Equal(new[] { 0 }, levels);
        // One frame after loading, the timer reads 29:9x with score 0, so the wave starts at 30
        // seconds.
        Assert.Matches("^29:9[0-9]\nScore:0$", countdown.TimerText.GetComponent<UnityEngine.UI.Text>().text);
        Play.Warrior(5).Hit(20);
        // Killing the warrior with 20 damage makes the score 1. One frame plus 1480 frames is
        // 29.62 s, still inside the wave. Forty more frames reach 30.42 s, so level 1 is raised in
        // between and the text ends with the new score.
        Play.Hold(1480);
        Assert.Equal(new[] { 0 }, levels);
        Play.Hold(40);
        Assert.Equal(new[] { 0, 1 }, levels);
        Assert.EndsWith("Score:1", countdown.TimerText.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void Job06_SpawnerCapsEnemiesAndBringsTheDragon()
    {
        Play.Load();
        EnemySpawner spawner = Play.Global<EnemySpawner>();
        spawner.m_MaxEnemies = 2;
        // most keeps the largest count of Enemy-tagged objects seen over 600 frames (12 s). With
        // the cap lowered to 2, it must reach 2 and never exceed it.
        int most = 0;
        for (int i = 0; i < 600; i++)
        {
            Play.Hold(1);
            most = System.Math.Max(most, GameObject.FindGameObjectsWithTag("Enemy").Length);
        }
        Assert.Equal(2, most);
        Countdown countdown = Play.Global<Countdown>();
        // Turn 4 with the wave about to end makes the next wave bring exactly one Dragon clone,
        // and six Enemy-tagged objects are counted right after.
        countdown.m_Turn = 4;
        countdown.m_TimeLeft = 0.01f;
        Play.Hold(2);
        Assert.Single(Play.Named("Dragon(Clone)"));
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void Job07_WarriorsTurnWhenTheyMeet()
    {
        Play.Load();
        // Warrior a starts at x -8.5 heading right and b at -4.5 heading left, at the same height.
        // Two seconds later a heads left and b right, so each has turned.
        EnemyDumbMoveController a = Play.Warrior(-8.5f, 4.7f, false).GetComponent<EnemyDumbMoveController>();
        EnemyDumbMoveController b = Play.Warrior(-4.5f, 4.7f, true).GetComponent<EnemyDumbMoveController>();
        Play.Hold(100);
        Assert.True(a.m_Left && !b.m_Left);
    }

    [Fact]
    public void Job08_EnemyDiesAndIsRemovedHalfASecondLater()
    {
        Play.Load();
        EnemyBehavior warrior = Play.Warrior(5);
        Play.Hold(1);
        // The killing hit switches the renderer to a material named Dissolve…. At 20 frames (0.4
        // s) the object is still alive with _PersonalTime past 0.4. At 30 frames (0.6 s) it is
        // gone, and the one death has added one point.
        warrior.Hit(20);
        Assert.StartsWith("Dissolve", warrior.GetComponent<Renderer>().material.name);
        Play.Hold(20);
        Assert.True(warrior != null && warrior.GetComponent<Renderer>().material.GetFloat("_PersonalTime") > 0.4f);
        Play.Hold(10);
        Assert.True(warrior == null);
        Assert.Equal(1, Play.Global<Countdown>().m_Score);
    }

    [Fact]
    public void Job09_WarriorAttacksTheHeroAndWalksOn()
    {
        Play.Load();
        Play.Hold(50);
        EnemyBehavior warrior = Play.Warrior(3, 1.2f, true);
        Animator animator = warrior.GetComponent<Animator>();
        MovementMotor motor = warrior.GetComponent<MovementMotor>();
        Play.Hold(5);
        // A warrior facing left moves at minus its motor's ground speed and is animated as moving,
        // not falling.
        Assert.Equal(-motor.GroundSpeed, warrior.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(animator.GetBool("IsMoving") && !animator.GetBool("IsFalling"));
        // Waits up to 200 frames (4 s) for the HUD to leave 20 HP, and exactly one point of damage
        // is expected.
        for (int i = 0; i < 200 && Play.HP == "HP: 20"; i++)
        {
            Play.Hold(1);
        }
        Assert.Equal("HP: 19", Play.HP);
        Assert.True(warrior.GetComponent<TerracottaWarriorHandling>().m_Slashing);
        // While slashing, the motor has no movement direction, so for 20 frames the warrior stays
        // within 0.2 of where it touched. Thirty-five frames later it has walked more than a unit
        // past the hero to the left.
        Assert.Equal(Vector3.zero, motor.MovementDirection);
        Vector3 touched = warrior.transform.position;
        Play.Hold(20);
        Assert.True((warrior.transform.position - touched).magnitude < 0.2f);
        Play.Hold(35);
        Assert.True(warrior.transform.position.x < Play.Hero.transform.position.x - 1);
    }

    [Fact]
    public void Job10_DragonHomesTrailsSharesHealthRoarsAndGoesWhole()
    {
        Play.Load();
        Play.Hold(50);
        GameObject dragon = Play.Spawn(Play.Global<EnemySpawner>().m_Dragon, new Vector3(0, 8, 0));
        DragonMovement head = dragon.GetComponentInChildren<DragonMovement>();
        Play.Hold(1);
        // This is the distance to the hero after the first frame, and 50 frames later the head
        // must be more than a unit closer.
        float distance = (head.transform.position - Play.Hero.transform.position).magnitude;
        Play.Hold(50);
        Assert.True((head.transform.position - Play.Hero.transform.position).magnitude < distance - 1);
        Renderer[] links = dragon.GetComponentsInChildren<Renderer>();
        // Renderers from index 1 onward are checked in pairs, and each must sit within
        // LinkDistance + 0.5 of the next.
        for (int i = 1; i < links.Length - 1; i++)
        {
            Assert.True((links[i].transform.position - links[i + 1].transform.position).magnitude < head.LinkDistance + 0.5f);
        }
        // Thirty damage on the last part drops the head's health to 70, so every part draws on one
        // shared pool starting at 100.
        dragon.GetComponentsInChildren<DragonPart>().Last().Hit(30);
        Assert.Equal(70, head.m_Health);

        // With the head on the hero, a Roar sound appears within three frames. The last 70 points
        // kill the dragon, which is still there after 120 frames (2.4 s). By 130 frames (2.6 s) it
        // is gone, with no dragonColPart left among the enemies.
        head.transform.position = Play.Hero.transform.position;
        Play.Hold(3);
        Assert.NotEmpty(Play.Named("Roar"));
        head.Hit(70);
        Play.Hold(120);
        Assert.True(dragon != null);
        Play.Hold(10);
        Assert.True(dragon == null && !GameObject.FindGameObjectsWithTag("Enemy").Any(e => e.name == "dragonColPart"));
    }

    [Fact]
    public void Job11_HeroDiesFreezesAndAnyKeyRestarts()
    {
        Play.Load();
        Play.Hold(50);
        HeroBehaviour hero = Play.Hero.GetComponent<HeroBehaviour>();
        // The first hit takes one point. The 20 frames (0.4 s) that follow let the next hit count,
        // taking the last point.
        hero.Hit();
        Assert.Equal("HP: 19", Play.HP);
        Play.Hold(20);
        hero.m_Health = 1;
        hero.Hit();
        Assert.Equal("HP: 0", Play.HP);
        Play.Hold(5);
        // The hero is dead but not yet removed after 5 frames. One frame of right input leaves its
        // motor without a direction. By the next frame the old hero is gone and the HUD is back at
        // 20.
        Assert.True(hero != null && hero.m_Death);
        MovementMotor motor = hero.GetComponent<MovementMotor>();
        Play.Hold(1, "Horizontal=1");
        Assert.Equal(Vector3.zero, motor.MovementDirection);
        Play.Hold(1);
        Assert.True(hero == null);
        Assert.Equal("HP: 20", Play.HP);
    }

    [Fact]
    public void Job12_EachLevelDealsThreeNewWeapons()
    {
        Play.Load();
        Play.Hold(1);
        Transform hand = GameObject.FindGameObjectWithTag("Hand").transform;
        WeaponBase[] first = hand.GetComponentsInChildren<WeaponBase>();
        // The first deal gives three distinct weapon names in slots 1 to 3, with only the slot-3
        // weapon shown.
        Assert.Equal(3, first.Select(w => w.gameObject.name).Distinct().Count());
        Assert.Equal(new[] { "Fire1", "Fire2", "Fire3" }, first.Select(w => "Fire" + (int)w.m_WeaponSlot));
        Assert.Equal(new[] { false, false, true }, first.Select(w => w.GetComponent<Renderer>().enabled));
        Play.Hold(1);
        // Using Fire1 shows the slot-1 weapon and hides the other two.
        Play.Hold(1, "Fire1");
        Assert.Equal(new[] { true, false, false }, first.Select(w => w.GetComponent<Renderer>().enabled));
        // Ending the wave deals three weapon components, none of them the same objects as before.
        Play.Global<Countdown>().m_TimeLeft = 0.01f;
        Play.Hold(1);
        WeaponBase[] next = hand.GetComponentsInChildren<WeaponBase>();
        Assert.Equal(3, next.Length);
        Assert.Empty(next.Intersect(first));
    }

    [Fact]
    public void Job13_GunFiresTheWayTheHeroFacesWithACooldown()
    {
        Play.Load("Spear Gun");
        Play.Hold(50);
        // Three frames after firing, the single spear clone moves right faster than 10, and firing
        // again at once adds no second spear. After a second of running left, the old spear is
        // gone and the new one flies left.
        Play.Hold(1, "Fire1");
        Play.Hold(3);
        Assert.True(Play.Named("Spear(Clone)").Single().GetComponent<Rigidbody>().velocity.x > 10);
        Play.Hold(1, "Fire1");
        Assert.Single(Play.Named("Spear(Clone)"));
        Play.Hold(50, "Horizontal=-1");
        Play.Hold(1, "Fire1");
        Play.Hold(1);
        Assert.True(Play.Named("Spear(Clone)").Single().GetComponent<Rigidbody>().velocity.x < -10);
    }

    [Fact]
    public void Job14_BananaPlaysItsSoundAndThrows()
    {
        Play.Load("Banana");
        Play.Hold(2);
        // The Banana's sound plays on the firing frame, and the pebble clone appears on the next
        // frame.
        Play.Hold(1, "Fire1");
        Assert.True(Play.Named("Banana").Single().GetComponent<AudioSource>().isPlaying);
        Play.Hold(1);
        Assert.Single(Play.Named("Pebble(Clone)"));
    }

    [Fact]
    public void Job15_ShieldBlocksAndHurtsWhatTouchesIt()
    {
        Play.Load("Shield");
        Play.Hold(50);
        // With the shield dealt, a hit leaves HP at 20. A warrior placed 1.6 ahead touches the
        // shield and goes from 20 to -10 within two frames.
        Play.Hero.GetComponent<HeroBehaviour>().Hit();
        Assert.Equal("HP: 20", Play.HP);
        EnemyBehavior warrior = Play.Warrior(1.6f + Play.Hero.transform.position.x);
        Play.Hold(2);
        Assert.Equal(-10, warrior.m_Health);
    }

    [Fact]
    public void Job16_BeerBlursForThreeSeconds()
    {
        Play.Load("Beer");
        Play.Hold(2);
        Blur blur = Camera.main.GetComponent<Blur>();
        // Blur is on after firing, still on after 140 more frames (2.8 s) and off by 160 (3.2 s),
        // bracketing three seconds.
        Play.Hold(1, "Fire1");
        Assert.True(blur.enabled);
        Play.Hold(140);
        Assert.True(blur.enabled);
        Play.Hold(20);
        Assert.False(blur.enabled);
    }

    [Fact]
    public void Job17_TeleportBombMovesTheFrozenHeroToAMarker()
    {
        Play.Load("Teleport Bomb");
        Play.Hold(50);
        Transform hero = Play.Hero.transform;
        Vector3 start = hero.position;
        Play.Hold(1, "Fire1");
        // Runs up to 60 frames of right input while the hero has moved less than 2. Each frame
        // checks that x has not drifted by 0.01, so the hero stays put until the bomb sets it on
        // one of the two markers.
        for (int i = 0; i < 60 && (hero.position - start).magnitude < 2; i++)
        {
            Assert.True(Mathf.Abs(hero.position.x - start.x) < 0.01f);
            Play.Hold(1, "Horizontal=1");
        }
        Assert.Contains(hero.position, new[] { new Vector3(-6, 5, 0), new Vector3(6, 4, 0) });
        // Reloading takes effect at the end of a frame. Two frames later the static marker list
        // holds exactly two entries.
        Application.LoadLevel(0);
        Play.Hold(2);
        Assert.Equal(2, TeleportManager.m_TeleportLocations.Count);
    }

    [Fact]
    public void Job18_KatanaHurtsOnlyWhileSlashing()
    {
        Play.Load("Katana");
        Play.Hold(50);
        // The slot-A weapon's trail time is 0.1 while slashing and 0 once the slash ends. A
        // warrior placed 2 ahead during the slash loses 30 health, while one placed after keeps
        // its 20.
        TrailRenderer trail = Play.Slot(WeaponBase.EWeaponSlot.eWeaponSlot_A).GetComponent<TrailRenderer>();
        float x = Play.Hero.transform.position.x + 2;
        Play.Hold(1, "Fire1");
        Assert.Equal(0.1f, trail.time);
        EnemyBehavior during = Play.Warrior(x);
        Play.Hold(2);
        Assert.Equal(-10, during.m_Health);
        Play.Hold(30);
        Assert.Equal(0, trail.time);
        EnemyBehavior after = Play.Warrior(x);
        Play.Hold(2);
        Assert.Equal(20, after.m_Health);
    }

    [Fact]
    public void Job19_SpearPiercesEveryEnemyInItsWay()
    {
        // Both warriors, 3 and 6 ahead, lose 30, so the spear passes through the first.
        Assert.Equal(new[] { -30f, -30f }, Play.ShootTwoWarriors("Spear Gun"));
    }

    [Fact]
    public void Job20_HeroAnimatorAndSoundsFollowItsMotion()
    {
        Play.Load();
        Play.Hold(50);
        Animator animator = Play.Hero.GetComponent<Animator>();
        AudioSource run = Play.Hero.GetComponent<AudioSource>();
        // Running sets IsMoving and plays the hero's run sound, and 20 idle frames clear both.
        Play.Hold(20, "Horizontal=1");
        Assert.True(animator.GetBool("IsMoving") && run.isPlaying);
        Play.Hold(20);
        Assert.False(animator.GetBool("IsMoving") || run.isPlaying);
        Play.Hold(5, "Jump");
        Assert.True(animator.GetBool("IsFalling"));
        // Thirty frames into the jump no Land sound exists yet. The loop below waits up to 150
        // frames for IsFalling to clear, and landing leaves exactly one Land sound at volume 0.5.
        Play.Hold(30);
        Assert.Empty(Play.Named("Land"));
        for (int i = 0; i < 150 && animator.GetBool("IsFalling"); i++)
        {
            Play.Hold(1);
        }
        Assert.Equal(0.5f, Play.Named("Land").Single().GetComponent<AudioSource>().volume);
        // Jumping while running stops the run sound. Once landed with right input held, it plays
        // again within two frames.
        Play.Hold(5, "Horizontal=1", "Jump");
        Assert.False(run.isPlaying);
        for (int i = 0; i < 150 && animator.GetBool("IsFalling"); i++)
        {
            Play.Hold(1, "Horizontal=1");
        }
        Play.Hold(2, "Horizontal=1");
        Assert.True(run.isPlaying);
    }

    [Fact]
    public void Job21_NamedSoundsPlayAndEffectsRemoveThemselves()
    {
        Play.Load();
        Play.Hold(1);
        // A named sound becomes a Cheer object at the Globals object's position, with volume 4.
        SoundManager.PlaySound("Cheer");
        AudioSource cheer = Play.Named("Cheer").Single().GetComponent<AudioSource>();
        Assert.True(cheer.isPlaying && cheer.volume == 4 && cheer.transform.position == Play.Global<Countdown>().transform.position);
        // The firework's explosion effect, spawned at (3, 3, 0), makes a Boom sound there with
        // volume 6 and min distance 4.5. After 30 frames (0.6 s) both sounds are gone while the
        // explosion stays, and the explosion is gone 30 frames later.
        GameObject explosion = Play.Spawn(Play.Weapon("Firework Launcher").m_Projectile.GetComponent<FireworkProjectile>().ExplosionEffect, new Vector3(3, 3, 0));
        Play.Hold(1);
        AudioSource boom = Play.Named("Boom").Single().GetComponent<AudioSource>();
        Assert.True(boom.volume == 6 && boom.minDistance == 4.5f && boom.transform.position == new Vector3(3, 3, 0));
        Play.Hold(30);
        Assert.True(cheer == null && boom == null && explosion != null);
        Play.Hold(30);
        Assert.True(explosion == null);
    }

    [Fact]
    public void Job22_ZonesEaseFogAndLightAndDecorationsSpin()
    {
        Play.Load();
        Play.Hold(50);
        // Fog starts at 0.01 so the zone's easing shows. At x -6 it rises to between 0.015 and
        // 0.05 within 20 frames, with the light at full. At x 0 it stays where it was.
        RenderSettings.fogDensity = 0.01f;
        Light light = Play.Named("Light Zone")[0].GetComponent<Light>();
        Transform hero = Play.Hero.transform;
        hero.position = new Vector3(-6, hero.position.y, 0);
        Play.Hold(20);
        float inside = RenderSettings.fogDensity;
        Assert.True(inside > 0.015f && inside < 0.05f && light.intensity == 1);
        hero.position = new Vector3(0, hero.position.y, 0);
        Play.Hold(20);
        Assert.Equal(inside, RenderSettings.fogDensity);
        hero.position = new Vector3(6, hero.position.y, 0);
        Play.Hold(20);
        // At x 6 the light zone has dimmed the light below 0.9.
        Assert.True(light.intensity < 0.9f);
        // Hold has run 110 frames (50 + 3 × 20), so the expected 198 degrees is 1.8 degrees a
        // frame, or 90 a second at 0.02 s. It is compared to whole degrees.
        Assert.Equal(110 * 1.8f, Play.Named("Lantern")[0].transform.eulerAngles.y, 0);
    }

    [Fact]
    public void Job23_PlatformLaysTilesInEditModeOnly()
    {
        Play.Load();
        // The platform whose start is at x -3 is picked, and its children are kept before its
        // points move.
        Platform platform = Play.Named("Platform").Select(p => p.GetComponent<Platform>()).Single(p => p.StartPoint.x == -3);
        Transform[] before = platform.transform.Cast<Transform>().ToArray();
        platform.StartPoint = new Vector3(0, 3, 0);
        platform.EndPoint = new Vector3(6, 3, 0);
        // The play frame and then a locked edit frame both leave the children as they were.
        Play.Hold(1);
        platform.Locked = true;
        Engine.EditFrame();
        Assert.True(before.SequenceEqual(platform.transform.Cast<Transform>()));
        platform.Locked = false;
        // Unlocked, the edit frame lays out 0 to 6 as a left cap, two middles, a right cap and a
        // collider 8 wide. Moving the end to 5 drops one middle tile.
        Engine.EditFrame();
        Transform[] after = platform.transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "Tile Left(Clone)", "Tile Middle(Clone)", "Tile Middle(Clone)", "Tile Right(Clone)", "Collider" }, after.Select(t => t.gameObject.name));
        Assert.Equal(8, platform.GetComponentInChildren<BoxCollider>().size.x);
        platform.EndPoint = new Vector3(5, 3, 0);
        Engine.EditFrame();
        Assert.Equal(new[] { "Tile Left(Clone)", "Tile Middle(Clone)", "Tile Right(Clone)", "Collider" }, platform.transform.Cast<Transform>().Select(t => t.gameObject.name));
    }
}
