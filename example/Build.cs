/*
 * Does the editor's prefab and scene setup in code: each helper makes a GameObject, tags it, sizes
 * it and adds the components and field links the game scripts read. prefabs registers every asset
 * under its Resources path through prefab. It orders them so that anything fetched with load is
 * registered earlier, since the bots, the player and the proximity mine look up other assets by
 * path. box, boundary, text, canvas and the bars are built on child, while body dresses an object
 * that prefab has already made.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using TMPro;

// the host's part that the editor does: plain boxes put together as the scripts expect them
public static class Build
{
    public const int playerLayer = 8;

    // a box with a renderer, and a collider unless it has none
    public static GameObject box(string name, string tag, Transform parent, Vector3 localPosition, Vector3 scale, bool collider = true, bool trigger = false)
    {
        GameObject go = child(parent, name, localPosition);
        go.tag = tag;
        go.transform.localScale = scale;
        go.AddComponent<Renderer>();
        // With collider false the box has only a renderer, and trigger is then ignored.
        if (collider) go.AddComponent<Collider>().isTrigger = trigger;
        return go;
    }

    public static GameObject child(Transform parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local values as given, and a null parent leaves the object at
        // the root; localPosition is set after parenting so it is measured from the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    // a prefab asset at the path of Resources, before anything is added to it
    public static GameObject prefab(string path, string tag)
    {
        // The name is the last path segment: "Prefabs/bullets/Mine" gives "Mine", and a path with
        // no slash gives LastIndexOf -1, so the whole path becomes the name. Registering under the
        // full path is what lets load find the object by that same string.
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Add(path, go);
        go.tag = tag;
        return go;
    }

    public static TurretBoundaryController boundary(Transform parent, float size)
    {
        // A trigger box of size by 2 by size, centred on the parent and scaled in its local space;
        // on a bot, 20 and 16 make the selection and shooting boundaries.
        return box("Boundary", "Untagged", parent, Vector3.zero, new Vector3(size, 2, size), true, true).AddComponent<TurretBoundaryController>();
    }

    public static TextMeshProUGUI text(Transform parent, string name)
    {
        return child(parent, name, Vector3.zero).AddComponent<TextMeshProUGUI>();
    }

    public static Canvas canvas(Transform parent, string name)
    {
        return child(parent, name, Vector3.zero).AddComponent<Canvas>();
    }

    // a health bar from red to green
    public static HealthBar healthBar(Transform parent)
    {
        GameObject go = child(parent, "HealthBar", new Vector3(0, 1.2f, 0));
        HealthBar bar = go.AddComponent<HealthBar>();
        bar.slider = go.AddComponent<Slider>();
        bar.fill = go.AddComponent<Image>();
        // Red at 0 and green at 1, blended linearly, so a value of 0.5 gives (0.5, 0.5, 0).
        bar.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
        return bar;
    }

    public static BoostBar bar(Transform parent, string name)
    {
        GameObject go = child(parent, name, Vector3.zero);
        BoostBar bar = go.AddComponent<BoostBar>();
        bar.slider = go.AddComponent<Slider>();
        bar.fill = go.AddComponent<Image>();
        return bar;
    }

    // the assets that PrefabLoader loads and that the scripts' fields point at
    public static void prefabs()
    {
        // Rounds are 0.2 triggers without gravity, tagged CollisionBullet, each with its own
        // controller type.
        round<MachineGunShotController>("Prefabs/bullets/MachineGunShot");
        round<ClusterController>("Prefabs/bullets/cluster");
        round<RailgunShotController>("Prefabs/bullets/RailGunShot");
        round<ShotgunShotController>("Prefabs/bullets/ShotgunShot");
        round<CannonShotController>("Prefabs/bullets/CannonShot");
        // The mine and the cluster bomb are solid and fall, so they can land;
        // ClusterBombController bursts only on a collision with the Ground-tagged floor.
        body(prefab("Prefabs/bullets/Mine", "Untagged"), 0.5f, false, true).AddComponent<MineController>();
        body(prefab("Prefabs/bullets/cluster_bomb", "Untagged"), 0.4f, false, true).AddComponent<ClusterBombController>();
        // The push-back shot is a trigger flattened to 0.3 along its forward axis.
        GameObject shield = body(prefab("Prefabs/bullets/PushBackShot", "Untagged"), 1, true);
        shield.transform.localScale = new Vector3(1, 1, 0.3f);
        shield.AddComponent<PushBackShotController>();
        GameObject particle = prefab("Prefabs/bullets/GenericParticle", "Untagged");
        particle.transform.localScale = Vector3.one * 0.1f;
        particle.AddComponent<Rigidbody>();
        particle.AddComponent<GenericParticle>();
        // GenericParticle and ActiveObjectSpawner are registered ahead of bot and player because
        // mortal loads both by path.
        prefab("Prefabs/ActiveObjectSpawner", "Untagged").AddComponent<ActiveObjectSpawner>();

        GameObject proximityMine = body(prefab("Prefabs/Hazards/ProximityMine", "Untagged"), 0.5f, false, true);
        ProximityMineController mine = proximityMine.AddComponent<ProximityMineController>();
        // MachineGunShot was registered on this method's first line, so this load can find it.
        mine.cluster = load<MachineGunShotController>("Prefabs/bullets/MachineGunShot");
        mine.boundary = boundary(proximityMine.transform, 8);

        // fading returns the Pickup child, so the pickup component and the tag both land on that
        // child, not on the root that holds the marker.
        fading<ScrapHealth>("Prefabs/Pickups/ScrapPickups/ScrapHealth").AddComponent<ScrapHealthPickup>().tag = "ScrapHealthPickup";
        fading<BulletDamage>("Prefabs/Pickups/StatModifiers/BulletDamage").AddComponent<BulletDamagePickup>().tag = "BulletDamagePickup";
        fading<BulletSpeed>("Prefabs/Pickups/StatModifiers/BulletSpeed").AddComponent<BulletSpeedPickup>().tag = "BulletSpeedPickup";
        fading<TimeBetweenShots>("Prefabs/Pickups/StatModifiers/TimeBetweenShots").AddComponent<TimeBetweenShotsPickup>().tag = "TimeBetweenShotsPickup";
        fading<WeaponUpgrade>("Prefabs/Pickups/StatModifiers/WeaponPickup").AddComponent<WeaponUpgradePickup>().tag = "WeaponUpgrade";
        fading<Invincibility>("Prefabs/Pickups/MaxHealth/Invincibility").AddComponent<InvincibilityPickup>().tag = "Invincibility";

        // 0, 1 and 2 become each bot's gun controller weaponIndex; all three calls come after the
        // assets that mortal needs.
        bot("Prefabs/Hazards/Bots/MachineGunBot", 0);
        bot("Prefabs/Hazards/Bots/ShotgunBot", 1);
        bot("Prefabs/Hazards/Bots/RailgunBot", 2);
        player();
    }

    public static T load<T>(string path) where T : Object
    {
        // The explicit cast throws InvalidCastException when the returned object is not a T, while
        // null passes through unchanged.
        return (T)Resources.Load(path, typeof(T));
    }

    // a box with a rigidbody, which falls when asked
    static GameObject body(GameObject go, float size, bool trigger, bool falls = false)
    {
        // The scale is uniform, so size is the cube's side; useGravity follows falls, so only
        // bodies asked to fall get gravity.
        go.transform.localScale = Vector3.one * size;
        go.AddComponent<Renderer>();
        go.AddComponent<Collider>().isTrigger = trigger;
        go.AddComponent<Rigidbody>().useGravity = falls;
        return go;
    }

    static void round<T>(string path) where T : BulletController
    {
        body(prefab(path, "CollisionBullet"), 0.2f, true).AddComponent<T>();
    }

    // a fading pickup: the marker on the root, the pickup on a tagged child
    static GameObject fading<T>(string path) where T : MonoBehaviour
    {
        GameObject root = prefab(path, "Untagged");
        root.AddComponent<T>();
        return box("Pickup", "Untagged", root.transform, Vector3.zero, Vector3.one * 0.5f, true, true);
    }

    // what dies and comes back: its respawner and its death particle
    public static void mortal(ActiveObject active)
    {
        active.activityRespawner = load<ActiveObjectSpawner>("Prefabs/ActiveObjectSpawner");
        active.deathParticle = load<GenericParticle>("Prefabs/bullets/GenericParticle");
    }

    static void bot(string path, int weaponIndex)
    {
        // Bots are solid size-1 bodies tagged Bot, the tag Program's report searches for.
        GameObject go = body(prefab(path, "Bot"), 1, false);
        BotController bot = go.AddComponent<BotController>();
        mortal(bot);
        bot.agent = go.AddComponent<NavMeshAgent>();
        bot.selectionBoundary = boundary(go.transform, 20);
        bot.shootingBoundary = boundary(go.transform, 16);
        bot.healthBar = healthBar(go.transform);
        bot.healthBar.gameObject.AddComponent<Billboard>();
        GameObject gun = child(go.transform, "Gun", new Vector3(0, 0.3f, 0));
        bot.gunController = gun.AddComponent<BotGunController>();
        bot.gunController.weaponIndex = weaponIndex;
        // The fire point sits 0.8 ahead of the gun, past the size-1 body's front face at 0.5.
        bot.gunController.firePoint = child(gun.transform, "FirePoint", new Vector3(0, 0, 0.8f)).transform;
        bot.gunController.weaponNameText = text(go.transform, "WeaponName");
        bot.gunController.weaponNameText.gameObject.AddComponent<Billboard>();
    }

    static void player()
    {
        GameObject go = body(prefab("Prefabs/Player", "Player"), 1, false);
        go.layer = playerLayer;
        PlayerController player = go.AddComponent<PlayerController>();
        mortal(player);
        // Every layer but 8: 1 << 8 is 256, and ~256 clears only that bit.
        player.layerMask = ~(1 << playerLayer);
        go.AddComponent<PlayerPickupController>();
        GameObject gun = child(go.transform, "Gun", new Vector3(0, 0.3f, 0));
        player.gunController = gun.AddComponent<WeaponController>();
        player.gunController.firePoint = child(gun.transform, "FirePoint", new Vector3(0, 0, 0.8f)).transform;
        // The gun itself gets the player's layer bit, 256, which is the complement of layerMask.
        player.gunController.layer = 1 << playerLayer;
        Transform hud = child(go.transform, "HUD", Vector3.zero).transform;
        player.healthBar = healthBar(hud);
        player.boostBar = bar(hud, "BoostBar");
        player.timeBetweenShotsBar = bar(hud, "TimeBetweenShotsBar");
        player.textCurrentSpeed = text(hud, "Speed");
        player.textWeaponAmmo = text(hud, "Ammo");
        player.textPickupStats = text(hud, "PickupStats");
        player.textHealthBar = text(hud, "Health");
    }
}
