using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading the arena scene: builds it from the game's own classes, with blank
/// placeholders for art. Each object is built inactive and set going once its fields are set, as
/// the inspector would have left it.
/// </summary>
public static class Arena
{
    public const int GroundLayer = 8;
    public const int EnemyLayer = 9;
    /// <summary>The layer of a warrior's feet, which the ground checks leave out.</summary>
    public const int FeetLayer = 2;

    public static void Build()
    {
        // The project's collision matrix: feet meet only the ground.
        for (int layer = 0; layer < 32; layer++)
        {
            if (layer != GroundLayer)
            {
                Physics.IgnoreLayerCollision(FeetLayer, layer);
            }
        }

        GameObject camera = Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 4, -12);
        camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -2, 12));
        camera.AddComponent<Camera>();
        camera.AddComponent<Blur>().enabled = false;
        camera.SetActive(true);

        GameObject globals = Make("Globals", "Globals");
        LevelBounds bounds = globals.AddComponent<LevelBounds>();
        bounds.Width = 20;
        LevelBoundsEnemy enemyBounds = globals.AddComponent<LevelBoundsEnemy>();
        enemyBounds.Width = 20;
        enemyBounds.XMargin = 0.5f;
        Countdown countdown = globals.AddComponent<Countdown>();
        countdown.TimerText = TextObject("Timer");
        countdown.CountDownSound = globals.AddComponent<AudioSource>();
        EnemySpawner spawner = globals.AddComponent<EnemySpawner>();
        spawner.m_Enemies = new List<GameObject> { Warrior() };
        spawner.m_SpawnPos = new List<Vector3> { new Vector3(-8, 1.2f, 0), new Vector3(8, 1.2f, 0) };
        spawner.m_MinSpawnTimer = 2f;
        spawner.m_MaxSpawnTimer = 4f;
        spawner.m_MaxEnemies = 4;
        spawner.m_Dragon = Dragon();
        spawner.m_DragonSpawnPos = new Vector3(0, 8, 0);
        globals.AddComponent<TeleportManager>();
        globals.AddComponent<SoundManager>();
        Sound(globals, "WaveStart");
        Sound(globals, "Cheer");
        globals.SetActive(true);

        GameObject hp = Make("HP", "HP");
        hp.AddComponent<HealthVisualiser>().HPTextUIElement = TextObject("HPText");
        hp.SetActive(true);

        Marker("Teleport West", new Vector3(-6, 5, 1));
        Marker("Teleport East", new Vector3(6, 4, -1));

        GameObject fog = Zone("Fog Zone", new Vector3(-6, 2, 0));
        FogOverride fogOverride = fog.AddComponent<FogOverride>();
        fogOverride.FogColor = new Color(0.6f, 0.5f, 0.4f);
        fogOverride.FogDensity = 0.05f;
        fog.SetActive(true);

        GameObject light = Zone("Light Zone", new Vector3(6, 2, 0));
        light.AddComponent<CounterLightOverride>().CounterLightPlayingField = light.AddComponent<Light>();
        light.SetActive(true);

        GameObject lantern = Make("Lantern");
        lantern.transform.position = new Vector3(0, 6, 2);
        lantern.AddComponent<LocalSpin>().YSpinSpeed = 90;
        Blank(lantern);
        lantern.SetActive(true);

        GameObject hero2D = Make("Hero 2D");
        hero2D.transform.position = new Vector3(0, 0, 30);
        hero2D.AddComponent<Rigidbody2D>().gravityScale = 0;
        hero2D.AddComponent<HeroMovement>();
        hero2D.SetActive(true);

        GameObject[] tiles = { Prefab("Tile Left"), Prefab("Tile Middle"), Prefab("Tile Right") };
        Ground(tiles, new Vector3(-10, 0, 0), new Vector3(10, 0, 0));
        Ground(tiles, new Vector3(-3, 3.5f, 0), new Vector3(-9, 3.5f, 0));
        Engine.EditFrame();

        Hero();
    }

    static void Hero()
    {
        GameObject hero = Make("Hero", "Player");
        hero.transform.position = new Vector3(0, 2, 0);
        hero.transform.rotation = Quaternion.LookRotation(Vector3.right);
        hero.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
        hero.AddComponent<CapsuleCollider>();
        hero.AddComponent<AudioSource>().clip = new AudioClip("Run", 0.5f);
        DefaultMovementMotor motor = hero.AddComponent<DefaultMovementMotor>();
        hero.AddComponent<PlayerMoveController>().Motor = motor;
        CameraController cameraController = hero.AddComponent<CameraController>();
        hero.AddComponent<MirrorActor>().CameraController = cameraController;

        HeroBehaviour behaviour = hero.AddComponent<HeroBehaviour>();
        behaviour.m_GoodWeapons = new List<GameObject>
        {
            Gun("Spear Gun", Projectile<SpearProjectileBehavior>("Spear", 0.2f)),
            Gun("Crossbow", Projectile<CrossBowBoltProjectileBehavior>("Bolt", 0)),
            Gun("Slingshot", Pebble()),
            Gun("Firework Launcher", Firework()),
            Katana()
        };
        GameObject banana = Weapon<BananaScript>("Banana");
        banana.GetComponent<BananaScript>().m_Projectile = Pebble();
        Sound(banana, "Banana");
        GameObject shield = Weapon<Shield>("Shield");
        shield.AddComponent<BoxCollider>().isTrigger = true;
        GameObject bomb = Weapon<TeleportBombBehavior>("Teleport Bomb");
        bomb.GetComponent<TeleportBombBehavior>().StartEffect = Effect("Puff");
        bomb.GetComponent<TeleportBombBehavior>().EndEffect = Effect("Puff");
        Sound(Child(bomb, "Pop"), "Pop");
        behaviour.m_FunnyWeapons = new List<GameObject> { banana, shield, Weapon<BeerWeapon>("Beer"), bomb };

        hero.AddComponent<HeroAnimationHandling>();
        Animate(hero);
        Sound(hero, "Hit");
        Sound(hero, "Death");
        Sound(hero, "JumpStart");
        Sound(hero, "Land");
        GameObject hand = Child(hero, "Hand", "Hand");
        hand.transform.localPosition = new Vector3(0, 0.3f, 1.1f);
        hero.SetActive(true);
    }

    static GameObject Katana()
    {
        GameObject katana = Weapon<Katana>("Katana");
        BoxCollider reach = katana.AddComponent<BoxCollider>();
        reach.size = new Vector3(1.5f, 1, 1);
        reach.isTrigger = true;
        katana.AddComponent<TrailRenderer>();
        Sound(katana, "Slash");
        Sound(katana, "Hit");
        return katana;
    }

    static GameObject Gun(string name, GameObject projectile)
    {
        GameObject gun = Weapon<NormalGun>(name);
        gun.GetComponent<NormalGun>().m_Projectile = projectile;
        return gun;
    }

    static GameObject Weapon<T>(string name) where T : WeaponBase, new()
    {
        GameObject weapon = Prefab(name, "Weapon");
        weapon.AddComponent<T>();
        return weapon;
    }

    /// <summary>A projectile with a Rigidbody, its sounds, and a child trigger that finds what it meets.</summary>
    public static GameObject Projectile<T>(string name, float gravityScale) where T : BaseProjectile, new()
    {
        GameObject projectile = Prefab(name);
        projectile.AddComponent<Rigidbody>();
        T behaviour = projectile.AddComponent<T>();
        behaviour.m_CanFlyOutLevel = true;
        behaviour.m_GravityScale = gravityScale;
        Sound(projectile, "Throw");
        Sound(projectile, "Hit");
        GameObject range = Child(projectile, "Range");
        range.AddComponent<SphereCollider>().isTrigger = true;
        range.AddComponent<EnemiesInRange>();
        return projectile;
    }

    static GameObject Pebble()
    {
        GameObject pebble = Projectile<PebbleProjectileBehavior>("Pebble", 1);
        pebble.AddComponent<SphereCollider>().radius = 0.2f;
        pebble.GetComponent<PebbleProjectileBehavior>().m_Force = new Vector3(400, 150, 0);
        return pebble;
    }

    static GameObject Firework()
    {
        GameObject firework = Projectile<FireworkProjectile>("Firework", 1);
        CapsuleCollider body = firework.AddComponent<CapsuleCollider>();
        body.radius = 0.2f;
        body.height = 0.6f;
        body.isTrigger = true;
        FireworkProjectile behaviour = firework.GetComponent<FireworkProjectile>();
        behaviour.m_CollisionTag = new List<int> { GroundLayer, EnemyLayer };
        behaviour.m_Force = new Vector3(150, 250, 0);
        behaviour.m_ActionTimer = 1.5f;
        firework.GetComponentInChildren<SphereCollider>().radius = 4;

        GameObject explosion = Effect("Explosion");
        explosion.AddComponent<PlayExplosionSound>();
        Sound(explosion, "Boom");
        behaviour.ExplosionEffect = explosion;
        return firework;
    }

    static GameObject Warrior()
    {
        GameObject warrior = Prefab("Terracotta Warrior", "Enemy");
        warrior.layer = EnemyLayer;
        warrior.AddComponent<Rigidbody>();
        warrior.AddComponent<CapsuleCollider>().isTrigger = true;
        GameObject feet = Child(warrior, "Feet");
        feet.layer = FeetLayer;
        BoxCollider sole = feet.AddComponent<BoxCollider>();
        sole.center = new Vector3(0, -0.9f, 0);
        sole.size = new Vector3(0.4f, 0.2f, 0.4f);
        DefaultMovementMotor motor = warrior.AddComponent<DefaultMovementMotor>();
        warrior.AddComponent<EnemyDumbMoveController>().Motor = motor;
        EnemyBehavior behaviour = warrior.AddComponent<EnemyBehavior>();
        behaviour.HitEffect = Effect("Sparks");
        behaviour.DeathMaterial = new Material("Dissolve");
        warrior.AddComponent<TerracottaWarriorHandling>();
        Animate(warrior);
        warrior.AddComponent<MirrorActor>().EnemieMirror = true;
        return warrior;
    }

    static GameObject Dragon()
    {
        GameObject dragon = Prefab("Dragon");
        GameObject link = dragon;
        for (int i = 0; i < 4; i++)
        {
            link = Child(link, i < 3 ? "Link" : "Head");
            link.transform.localPosition = new Vector3(-1, 0, 0);
            Blank(link);
        }
        DragonMovement head = link.AddComponent<DragonMovement>();
        head.OverrideDistance = 3;
        head.HitEffect = Effect("Sparks");
        head.DeathMaterial = new Material("Dissolve");
        Sound(link, "Roar");
        return dragon;
    }

    /// <summary>Clips of the attacks end the attack, as their animation events do.</summary>
    static void Animate(GameObject go)
    {
        Animator animator = go.AddComponent<Animator>();
        animator.SetClipEvent("Slash", 0.5f, "EndAttack");
        animator.SetClipEvent("Trust", 0.5f, "EndAttack");
    }

    static GameObject Effect(string name)
    {
        GameObject effect = Prefab(name);
        effect.AddComponent<AutoKill>();
        return effect;
    }

    static void Ground(GameObject[] tiles, Vector3 start, Vector3 end)
    {
        GameObject ground = Make("Platform");
        ground.layer = GroundLayer;
        Platform platform = ground.AddComponent<Platform>();
        platform.StartPoint = start;
        platform.EndPoint = end;
        platform.LeftEnds = new GameObject[] { tiles[0] };
        platform.Middles = new GameObject[] { tiles[1] };
        platform.RightEnds = new GameObject[] { tiles[2] };
        ground.SetActive(true);
    }

    static GameObject Zone(string name, Vector3 position)
    {
        GameObject zone = Make(name);
        zone.transform.position = position;
        BoxCollider box = zone.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 4, 2);
        box.isTrigger = true;
        return zone;
    }

    static void Marker(string name, Vector3 position)
    {
        GameObject marker = Make(name, "Teleport");
        marker.transform.position = position;
        marker.SetActive(true);
    }

    static GameObject TextObject(string name)
    {
        GameObject text = Make(name);
        text.AddComponent<Text>();
        text.SetActive(true);
        return text;
    }

    static void Sound(GameObject go, string name)
    {
        SoundEvent sound = go.AddComponent<SoundEvent>();
        sound.m_SoundEventName = name;
        sound.m_Clip = new AudioClip(name, 0.5f);
    }

    static void Blank(GameObject go)
    {
        go.AddComponent<Renderer>().material = new Material("Blank");
    }

    /// <summary>A prefab: an inactive object that only Instantiate copies into play.</summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = Make(name, tag);
        Blank(prefab);
        return prefab;
    }

    static GameObject Make(string name, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = tag;
        return go;
    }

    static GameObject Child(GameObject parent, string name, string tag = "Untagged")
    {
        GameObject child = new GameObject(name);
        child.tag = tag;
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }
}

/// <summary>
/// Loads the arena as level 0 and runs it on typed input: each line is a number of frames, then the
/// axes as Name=value and the buttons held for those frames.
/// </summary>
static class Program
{
    static void Main()
    {
        UnityEngine.Random.seed = 10;
        Engine.RegisterLevel(0, Arena.Build);
        Engine.LoadLevel(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Input.Clear();
            for (int i = 1; i < words.Length; i++)
            {
                string[] axis = words[i].Split('=');
                if (axis.Length == 2)
                {
                    Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                }
                else
                {
                    Input.SetButton(words[i], true);
                }
            }
            Engine.Run(int.Parse(words[0]));
            Console.WriteLine(Status());
        }
    }

    static string Status()
    {
        Vector3 hero = GameObject.FindGameObjectWithTag("Player").transform.position;
        string weapons = "";
        SortedDictionary<WeaponBase.EWeaponSlot, WeaponBase> slots = new SortedDictionary<WeaponBase.EWeaponSlot, WeaponBase>(HeroBehaviour.Instance.m_WeaponSlots);
        foreach (KeyValuePair<WeaponBase.EWeaponSlot, WeaponBase> slot in slots)
        {
            weapons += string.Format(" Fire{0}={1}", (int)slot.Key, slot.Value.gameObject.name.Replace("(Clone)", ""));
        }
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} hero=({1:0.00}, {2:0.00}) {3} | {4} | enemies={5} |{6}",
            Time.time, hero.x, hero.y,
            GameObject.FindGameObjectWithTag("HP").GetComponent<HealthVisualiser>().HPTextUIElement.GetComponent<Text>().text,
            GameObject.FindGameObjectWithTag("Globals").GetComponent<Countdown>().TimerText.GetComponent<Text>().text.Replace("\n", " "),
            GameObject.FindGameObjectsWithTag("Enemy").Length, weapons);
    }
}
