using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the start's arena on a clean engine and drives it with input.</summary>
static class Play
{
    /// <summary>The arena with no spawning; with weapon names, the hero is dealt only those.</summary>
    public static void Load(params string[] weapons)
    {
        Engine.Reset();
        Countdown.OnLevelUpEvent = null;
        EnemyBehavior.OnDeathEvent = null;
        WeaponBase.m_OnUseCallback = null;
        UnityEngine.Random.seed = 4;
        Engine.RegisterLevel(0, Arena.Build);
        Engine.LoadLevel(0);
        Global<EnemySpawner>().m_MaxEnemies = 0;
        if (weapons.Length > 0)
        {
            HeroBehaviour hero = Hero.GetComponent<HeroBehaviour>();
            hero.m_GoodWeapons = hero.m_GoodWeapons.Concat(hero.m_FunnyWeapons).Where(w => weapons.Contains(w.name)).ToList();
            hero.m_FunnyWeapons.Clear();
        }
    }

    public static GameObject Hero { get { return GameObject.FindGameObjectWithTag("Player"); } }

    public static T Global<T>() where T : Component
    {
        return GameObject.FindGameObjectWithTag("Globals").GetComponent<T>();
    }

    public static string HP { get { return GameObject.FindGameObjectWithTag("HP").GetComponent<HealthVisualiser>().HPTextUIElement.GetComponent<UnityEngine.UI.Text>().text; } }

    /// <summary>Holds the axes (Name=value) and buttons for that many frames.</summary>
    public static void Hold(int frames, params string[] input)
    {
        Input.Clear();
        foreach (string i in input)
        {
            string[] axis = i.Split('=');
            if (axis.Length == 2)
            {
                Input.SetAxis(axis[0], float.Parse(axis[1]));
            }
            else
            {
                Input.SetButton(i, true);
            }
        }
        Engine.Run(frames);
        Input.Clear();
    }

    /// <summary>Live untagged objects of that name: one-shot sounds, projectiles, effects.</summary>
    public static List<GameObject> Named(string name)
    {
        return GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToList();
    }

    public static EnemyBehavior Warrior(float x, float y = 1.2f, bool left = false)
    {
        GameObject warrior = Spawn(Global<EnemySpawner>().m_Enemies[0], new Vector3(x, y, 0));
        warrior.GetComponent<EnemyDumbMoveController>().SetDirection(left);
        return warrior.GetComponent<EnemyBehavior>();
    }

    /// <summary>Fires the hero's only weapon at two warriors standing 3 and 6 ahead; their health that many frames after.</summary>
    public static float[] ShootTwoWarriors(string weapon, int frames = 20)
    {
        Load(weapon);
        Hold(50);
        float x = Hero.transform.position.x;
        EnemyBehavior near = Warrior(x + 3), far = Warrior(x + 6);
        foreach (EnemyBehavior standing in new[] { near, far })
        {
            standing.GetComponent<EnemyDumbMoveController>().FreezePlayer(true);
        }
        Hold(1, "Fire1");
        Hold(frames);
        return new[] { near.m_Health, far.m_Health };
    }

    /// <summary>The weapon prefab of that name.</summary>
    public static WeaponBase Weapon(string name)
    {
        HeroBehaviour hero = Hero.GetComponent<HeroBehaviour>();
        return hero.m_GoodWeapons.Concat(hero.m_FunnyWeapons).Single(w => w.name == name).GetComponent<WeaponBase>();
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        return (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
    }

    public static WeaponBase Slot(WeaponBase.EWeaponSlot slot)
    {
        return Hero.GetComponent<HeroBehaviour>().m_WeaponSlots[slot];
    }
}
