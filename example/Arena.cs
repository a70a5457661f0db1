/*
 * Builds scene 0 in code: start registers all prefabs, hands build to SceneManager as scene 0's
 * builder and loads it. build lays down the floor and four walls, a camera, the game controller
 * with its score, timer and message texts, eight respawn points and a spawn manager linked to the
 * player prefab and one prefab of each bot kind. Every prefab is fetched by path through Build, so
 * those assets must already be registered when build runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// scene 0: a walled floor, the game controller, the spawn manager with the player and one bot of each kind
public static class Arena
{
    public const float size = 40;

    // registers the prefabs and the scene, and loads it
    public static void start()
    {
        // Prefabs come first because build fetches them by path.
        Build.prefabs();
        SceneManager.Register(0, build);
        SceneManager.LoadScene(0, LoadSceneMode.Single);
    }

    public static void build()
    {
        // One unit thick and centred at y -0.5, the ground's top face lies at y 0.
        Build.box("Ground", "Ground", null, new Vector3(0, -0.5f, 0), new Vector3(size, 1, size));
        // Walls are 1 thick, so centring them at size / 2 + 0.5 = 20.5 puts their inner faces at
        // 20, flush with the ground's edges; 3 high at y 1.5, they span y 0 to 3.
        float edge = size / 2 + 0.5f;
        Build.box("Wall", "UnbreakableWall", null, new Vector3(edge, 1.5f, 0), new Vector3(1, 3, size));
        Build.box("Wall", "UnbreakableWall", null, new Vector3(-edge, 1.5f, 0), new Vector3(1, 3, size));
        Build.box("Wall", "UnbreakableWall", null, new Vector3(0, 1.5f, edge), new Vector3(size, 3, 1));
        Build.box("Wall", "UnbreakableWall", null, new Vector3(0, 1.5f, -edge), new Vector3(size, 3, 1));

        GameObject camera = Build.child(null, "MainCamera", new Vector3(0, 20, -10));
        camera.tag = "MainCamera";
        // Pitched 60 degrees down, the camera looks along (0, -0.87, 0.5), so its centre ray meets
        // the floor about 23 units on, near z 1.5.
        camera.transform.rotation = Quaternion.Euler(60, 0, 0);
        camera.AddComponent<Camera>();

        gameController();

        // respawn points on a ring, each with the boundary that tells whether someone is near
        for (int i = 0; i < 8; i++)
        {
            // The points are 45 degrees apart on a circle of radius 14: i 0 gives (0, 0.5, 14) and
            // i 2 gives (14, 0.5, 0).
            double angle = i * System.Math.PI / 4;
            GameObject point = Build.child(null, "RespawnPoint", new Vector3(14 * (float)System.Math.Sin(angle), 0.5f, 14 * (float)System.Math.Cos(angle)));
            point.tag = "RespawnPoint";
            point.AddComponent<RespawnContainer>().respawnCheck = Build.boundary(point.transform, 3);
        }

        GameObject spawnManager = Build.child(null, "SpawnManager", Vector3.zero);
        spawnManager.tag = "SpawnManager";
        ObjectSpawner spawner = spawnManager.AddComponent<ObjectSpawner>();
        spawner.player = Build.load<GameObject>("Prefabs/Player").GetComponent<PlayerController>();
        spawner.bot = spawner.machinegunBot = bot("Prefabs/Hazards/Bots/MachineGunBot");
        spawner.shotgunBot = bot("Prefabs/Hazards/Bots/ShotgunBot");
        spawner.railgunBot = bot("Prefabs/Hazards/Bots/RailgunBot");
        spawner.botCount = 0;
        spawner.repeaterBotCount = 1;
        spawner.shotgunBotCount = 1;
        spawner.railgunBotCount = 1;
    }

    static BotController bot(string path)
    {
        return Build.load<GameObject>(path).GetComponent<BotController>();
    }

    static void gameController()
    {
        GameObject go = Build.child(null, "GameController", Vector3.zero);
        go.tag = "GameController";
        GameController game = go.AddComponent<GameController>();
        // Matches the index that build was registered under in start.
        game.sceneIndex = 0;
        game.loader = go.AddComponent<PrefabLoader>();
        game.scoreManager = go.AddComponent<ScoreManager>();
        game.scoreManager.scoreText = Build.text(go.transform, "Score");
        game.gameManagerTimer = go.AddComponent<GameManagerTimer>();
        game.gameManagerTimer.textCurrentTime = Build.text(go.transform, "CurrentTime");
        game.gameManagerTimer.textPreviousTime = Build.text(go.transform, "PreviousTime");
        game.gameManagerTimer.textLongestTime = Build.text(go.transform, "LongestTime");
        UITextManager ui = game.uiTextManager = go.AddComponent<UITextManager>();
        ui.killedBy = "";
        ui.killedByCanvas = Build.canvas(go.transform, "KilledByCanvas");
        ui.killedByText = Build.text(ui.killedByCanvas.transform, "KilledBy");
        ui.powerupCanvas = Build.canvas(go.transform, "PowerupCanvas");
        ui.powerupText = Build.text(ui.powerupCanvas.transform, "Powerup");
    }
}
