using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the arena as the example starts it, and the objects a test adds to it with the example's builders
static class Game
{
    static bool started;

    // a fresh arena after its first frame; without bots when asked
    public static void arena(bool bots = true)
    {
        UnityEngine.Random.InitState(7);
        if (started) SceneManager.LoadScene(0, LoadSceneMode.Single);
        else Arena.start();
        started = true;
        if (!bots)
        {
            ObjectSpawner spawner = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<ObjectSpawner>();
            spawner.repeaterBotCount = spawner.shotgunBotCount = spawner.railgunBotCount = 0;
        }
        Engine.Frame();
    }

    public static void run(float seconds)
    {
        Program.wait(seconds);
    }

    public static GameController controller
    {
        get { return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>(); }
    }

    public static PlayerController player
    {
        get { return GameObject.FindGameObjectWithTag("Player")?.GetComponent<PlayerController>(); }
    }

    // the player, ready to move, at a place of the arena
    public static PlayerController playerAt(float x, float z)
    {
        run(0.1f);
        player.transform.position = new Vector3(x, 0.5f, z);
        return player;
    }

    public static BotController bot(string weaponName)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Bot"))
            if (go.GetComponent<BotController>().gunController.activeWeapon.getWeaponName() == weaponName) return go.GetComponent<BotController>();
        return null;
    }

    public static int count<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Length;
    }

    // the objects of a type that were not seen before
    public static T[] fresh<T>(HashSet<T> seen) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(seen.Add).ToArray();
    }

    // a bot of the prefab, standing still
    public static BotController bot(string path, Vector3 position)
    {
        BotController bot = UnityEngine.Object.Instantiate(Build.load<GameObject>(path).GetComponent<BotController>(), position, Quaternion.identity);
        Engine.Frame();
        bot.agent.speed = 0;
        return bot;
    }

    // an enemy turret as a level designer puts one together, sunk below the floor
    public static EnemyTurretController turret(Vector3 position)
    {
        EnemyTurretController turret = box<EnemyTurretController>("Turret", position);
        Build.mortal(turret);
        turret.boundary = Build.boundary(turret.transform, 16);
        turret.healthBar = Build.healthBar(turret.transform);
        GameObject gun = Build.child(turret.transform, "Gun", Vector3.zero);
        turret.gunController = gun.AddComponent<TurretGunController>();
        turret.gunController.firePoint = Build.child(gun.transform, "FirePoint", new Vector3(0, 0, 0.8f)).transform;
        turret.gunController.weaponName = Build.text(turret.transform, "WeaponName");
        return turret;
    }

    public static SpinTurretController spinTurret(Vector3 position)
    {
        SpinTurretController turret = box<SpinTurretController>("SpinTurret", position);
        Build.mortal(turret);
        turret.healthBar = Build.healthBar(turret.transform);
        GameObject gun = Build.child(turret.transform, "Gun", Vector3.zero);
        gun.AddComponent<SpinTurretGunController>().firePoint = Build.child(gun.transform, "FirePoint", new Vector3(0, 0, 1)).transform;
        return turret;
    }

    // a box in the scene with a script on it
    public static T box<T>(string tag, Vector3 position, float size = 1, bool trigger = false) where T : Component
    {
        return Build.box(typeof(T).Name, tag, null, position, Vector3.one * size, true, trigger).AddComponent<T>();
    }

    // a weapon on a gun of its own that is its fire point, owned by the player
    public static T gun<T>(Vector3 position, float yaw = 90) where T : Weapon
    {
        GameObject go = Build.child(null, "Gun", position);
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        T weapon = go.AddComponent<T>();
        weapon.setWeaponOwner("Player");
        weapon.setWeaponOwnerObject(go);
        return weapon;
    }

    public static void fire(Weapon weapon, bool firing)
    {
        weapon.Fire(firing, weapon.transform, weapon.transform.rotation);
    }

    // a round of the loader's, as a weapon sets it
    public static T round<T>(T prefab, Vector3 position, float yaw, string owner, float damage, GameObject ownerObject = null) where T : BulletController
    {
        T round = UnityEngine.Object.Instantiate(prefab, position, Quaternion.Euler(0, yaw, 0));
        round.setBulletSpeed(10);
        round.setBulletDamage(damage);
        round.setBulletOwner(owner);
        round.setBulletOwnerObject(ownerObject);
        return round;
    }

    public static Color color(Component component)
    {
        return component.GetComponent<Renderer>().material.color;
    }

    public static void near(float expected, float actual, float within = 0.05f)
    {
        Assert.True(Math.Abs(expected - actual) <= within, "expected " + expected + " but was " + actual);
    }
}
