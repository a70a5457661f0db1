/*
 * tests of each weapon: armed puts the player in god mode at the middle, aims the stick and hands
 * it the weapon of an inventory slot, and shoot holds Shoot for one frame. Counts use Game.fresh
 * with a HashSet, so each check sees only rounds spawned since the last one. MiniGun, Mortar and a
 * small ChargeUpWeapon are built alone with Game.gun and fired directly, and loose rounds made
 * with Game.round test hits on each kind of target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class WeaponTests
{
    /// <summary>
    /// a bot from this prefab starts at 80 health, going by the expected values below
    /// </summary>
    const string repeaterBot = "Prefabs/Hazards/Bots/MachineGunBot";

    // the player at the middle in god mode, its gun turned toward the stick, holding the weapon of the inventory slot as a pickup gives it
    static PlayerController armed(float x, float z, int slot)
    {
        // the player always stands at the origin; x and z are only the aim stick
        PlayerController player = Game.playerAt(0, 0);
        // god mode so stray rounds and blasts cannot end a test early
        InputAction.Perform("GodMode");
        InputAction.Perform("Aim", new Vector2(x, z));
        Game.run(0.3f);
        WeaponController gun = player.gunController;
        if (slot > 0)
        {
            // the array holds each weapon at its own slot index; slot 0 is the repeater already
            // held, so only other slots need ChangeWeapon, which steps from 0 to the only other
            // filled slot
            gun.inventory[slot] = new[] { gun.machineGun, gun.shotgun, gun.railgun, gun.mineLayer, gun.pushBack, gun.cannon }[slot];
            InputAction.Perform("ChangeWeapon");
        }
        return player;
    }

    // shoots for a frame, then lets go
    static void shoot(float thenWait = 0)
    {
        InputAction.Perform("Shoot");
        Game.run(0.02f);
        InputAction.Cancel("Shoot");
        Game.run(thenWait);
    }

    [Fact]
    public void repeaterFiresEachPointFourSecondsTimesItsModifierTwiceAsFastAtLevelTwoAndInPairsAtLevelThree()
    {
        Game.arena(bots: false);
        WeaponController gun = armed(1, 0, 0).gunController;
        // halves the repeater's 0.4 s between shots
        gun.setTimeBetweenShotsModifier(0.5f);
        HashSet<MachineGunShotController> seen = new HashSet<MachineGunShotController>();
        for (int level = 1; level <= 3; level++)
        {
            gun.currentWeapon.setWeaponUpgradeLevel(level);
            shoot();
            // the 0.02 s frame is added back: 0.4 × 0.5 = 0.2 at level one, halved to 0.1 from
            // level two
            Game.near(level == 1 ? 0.2f : 0.1f, gun.currentWeapon.getTimeToNextShot() + 0.02f, 0.001f);
            MachineGunShotController[] rounds = Game.fresh(seen);
            Assert.Equal(level == 3 ? 2 : 1, rounds.Length);
            // level three fires two rounds about a unit apart, each at 8 damage instead of 10
            Assert.All(rounds, r => Assert.Equal(level == 3 ? 8 : 10, r.getBulletDamage()));
            if (level == 3) Game.near(1, Vector3.Distance(rounds[0].transform.position, rounds[1].transform.position));
            // 0.3 s outlasts the longest interval, so the next level's shot is not held back
            Game.run(0.3f);
        }
    }

    [Fact]
    public void aRepeaterRoundFliesIntoABotAndHurtsItOnce()
    {
        Game.arena(bots: false);
        armed(1, 0, 0);
        // a still bot five units along the aim
        BotController bot = Game.bot(repeaterBot, new Vector3(5, 0.5f, 0));
        shoot(0.6f);
        // 80 down to 70: one 10-damage hit, and 0.6 s of flight does not hit it again
        Assert.Equal(70, bot.getCurrentHealth());
        Assert.Equal(70, bot.healthBar.slider.value);
        Assert.Equal("Player", bot.getLastDamagedBy());
    }

    [Fact]
    public void shotgunFiresFourPelletsSixFromLevelTwoAndTwoBurstsAtLevelThree()
    {
        Game.arena(bots: false);
        // aims -x with the shotgun from slot 1
        PlayerController player = armed(-1, 0, 1);
        WeaponController gun = player.gunController;
        HashSet<ShotgunShotController> seen = new HashSet<ShotgunShotController>();
        List<int> pellets = new List<int>();
        for (int level = 1; level <= 3; level++)
        {
            gun.currentWeapon.setWeaponUpgradeLevel(level);
            shoot();
            pellets.Add(Game.fresh(seen).Length);
            // a second sample 0.3 s later catches a delayed burst
            Game.run(0.3f);
            pellets.Add(Game.fresh(seen).Length);
            // 0.9 s per level is past the shotgun's 0.8 s between shots
            Game.run(0.6f);
        }
        // pairs per level: 4 then 0, 6 then 0, 6 then 6 as level three adds a second burst
        Assert.Equal(new[] { 4, 0, 6, 0, 6, 6 }, pellets);
        Assert.Equal(8, seen.Last().getBulletDamage());
        // three trigger pulls use three shells, the double burst counting as one
        Assert.Equal("Shotgun: 7 / 10", player.textWeaponAmmo.text);
    }

    [Fact]
    public void railgunRoundPassesThroughForTwentyFiveDamageAndFiveRoundsAreCarried()
    {
        Game.arena(bots: false);
        PlayerController player = armed(1, 0, 2);
        BreakableWallController wall = Game.box<BreakableWallController>("BreakableWall", new Vector3(4, 1, 0));
        shoot(0.5f);
        // 25 taken from the wall four units ahead
        Assert.Equal(75, wall.getHealth());
        RailgunShotController round = Assert.Single(Object.FindObjectsOfType<RailgunShotController>());
        // the round is past the wall instead of stopped by it
        Assert.True(round.transform.position.x > 5);
        // the wall is moved out of the line of fire before holding Shoot
        wall.transform.position = new Vector3(0, 1, 10);
        InputAction.Perform("Shoot");
        Game.run(8);
        // eight seconds of holding fires every carried round, five, and no more
        Assert.Equal(5, Game.count<RailgunShotController>());
        Assert.Equal("Railgun: 0 / 5", player.textWeaponAmmo.text);
    }

    [Fact]
    public void mineLayerLaysAMineThatBurstsAfterASecondAndAtLevelTwoAProximityMineThatABotSetsOff()
    {
        Game.arena(bots: false);
        PlayerController player = armed(1, 0, 3);
        WeaponController gun = player.gunController;
        shoot(0.8f);
        // after 0.8 s the mine is still whole; by 1.1 s it has burst into 12 repeater rounds
        Assert.Equal(1, Game.count<MineController>());
        Assert.Equal(0, Game.count<MachineGunShotController>());
        Game.run(0.3f);
        Assert.Equal(0, Game.count<MineController>());
        Assert.Equal(12, Game.count<MachineGunShotController>());

        // three seconds so the weapon is ready before the level-two shot
        Game.run(3);
        gun.currentWeapon.setWeaponUpgradeLevel(2);
        shoot(1);
        ProximityMineController mine = Assert.Single(Object.FindObjectsOfType<ProximityMineController>());
        // the player is moved away so only the bot can set the mine off
        player.transform.position = new Vector3(-15, 0.5f, 0);
        Game.run(1);
        Assert.True(mine != null);
        // the mine settles at height 0.25
        Game.near(0.25f, mine.transform.position.y, 0.01f);
        // existing rounds are marked seen so fresh counts only the proximity burst
        HashSet<MachineGunShotController> seen = new HashSet<MachineGunShotController>(Object.FindObjectsOfType<MachineGunShotController>());
        BotController bot = Game.bot(repeaterBot, new Vector3(mine.transform.position.x + 2, 0.5f, mine.transform.position.z));
        Game.run(0.2f);
        Assert.True(mine == null);
        // 16 rounds of 25 damage; the bot two units away takes two of them, 80 - 50 = 30
        Assert.Equal(16, Game.fresh(seen).Count(r => r.getBulletDamage() == 25));
        Assert.Equal(80 - 2 * 25, bot.getCurrentHealth());

        // from level three it still lays proximity mines, ten of them
        gun.currentWeapon.setWeaponUpgradeLevel(3);
        Game.run(1);
        shoot(1);
        Assert.Single(Object.FindObjectsOfType<ProximityMineController>());
        Assert.Equal("Mine Layer: 2 / 10", player.textWeaponAmmo.text);
    }

    [Fact]
    public void shieldWallMovesOutHoldsForTenSecondsTurnsAFoesRoundBackAndWearsDownABotInIt()
    {
        Game.arena(bots: false);
        // aims +z with the shield wall from slot 4
        PlayerController player = armed(0, 1, 4);
        player.gunController.setBulletDamageModifier(0.5f);
        shoot(0.6f);
        PushBackShotController shield = Assert.Single(Object.FindObjectsOfType<PushBackShotController>());
        Vector3 held = shield.transform.position;
        // it has moved out beyond z 3 and stays put there
        Assert.True(held.z > 3);

        // a bot round three units past the shield, yaw 180 so it flies back toward it at speed 10
        MachineGunShotController round = Game.round(Game.controller.loader.bullet, held + new Vector3(0, 0, 3), 180, "Bot", 10);
        BotController bot = Game.bot(repeaterBot, held + new Vector3(2, -0.3f, 0));
        Game.run(0.4f);
        // the shield reverses its speed, makes it the player's and raises 10 to 15 damage
        Assert.Equal(-10, round.getBulletSpeed());
        Assert.Equal("Player", round.getBulletOwner());
        Assert.Equal(15, round.getBulletDamage());
        // a bot two units along the shield, inside it, loses health
        Assert.True(bot.getCurrentHealth() < 70);

        // still in place at about 10 s after firing, gone one second later
        Game.run(9);
        Assert.True(shield.transform.position == held);
        Game.run(1);
        Assert.True(shield == null);
    }

    [Fact]
    public void cannonShotExplodesWhereItEndsHurtingWhatStandsWithinItsRadius()
    {
        Game.arena(bots: false);
        PlayerController player = armed(1, 0, 5);
        // a wall eight units ahead stops the cannon round
        Build.box("Wall", "UnbreakableWall", null, new Vector3(8, 1.5f, 0), new Vector3(1, 3, 10));
        // near bot 1.5 off the line, far bot 4 off
        BotController near = Game.bot(repeaterBot, new Vector3(6.5f, 0.5f, 1.5f));
        BotController far = Game.bot(repeaterBot, new Vector3(6.5f, 0.5f, 4));
        shoot(0.5f);
        Assert.Equal(0, Game.count<CannonShotController>());
        // near 80 → 55, 25 damage from the blast; far stays at 80, outside its radius
        Assert.Equal(55, near.getCurrentHealth());
        Assert.Equal("Player", near.getLastDamagedBy());
        Assert.Equal(80, far.getCurrentHealth());
        Assert.Equal("Cannon: 2 / 3", player.textWeaponAmmo.text);
        // level three widens the blast; three seconds for the next shot
        player.gunController.currentWeapon.setWeaponUpgradeLevel(3);
        Game.run(3);
        shoot(0.5f);
        // now the far bot also takes 25
        Assert.Equal(55, far.getCurrentHealth());
        Assert.Equal("Cannon: 1 / 6", player.textWeaponAmmo.text);
    }

    [Fact]
    public void minigunSpreadsItsRoundsAndFiresFasterTheLongerItFiresSlowerAfter()
    {
        Game.arena(bots: false);
        // placed at the west end so rounds have the arena to cross
        MiniGun minigun = Game.gun<MiniGun>(new Vector3(-15, 1, 0));
        HashSet<MachineGunShotController> seen = new HashSet<MachineGunShotController>();
        Game.fire(minigun, true);
        Game.run(1);
        int first = Game.fresh(seen).Length;
        Game.run(1);
        MachineGunShotController[] second = Game.fresh(seen);
        Game.fire(minigun, false);
        Game.run(1);
        Game.fire(minigun, true);
        Game.run(1);
        int third = Game.fresh(seen).Length;
        // rounds per second rise during the second held second and drop back after a one-second
        // pause
        Assert.True(first < second.Length && third < second.Length, first + " " + second.Length + " " + third);
        // 50 rounds at the start, one used per round counted
        Assert.Equal(50 - first - second.Length - third, minigun.getCurrentAmmo());
        // all rounds of the second second within 20° of yaw 90, and at least one more than 3° off
        // it
        Assert.All(second, r => Assert.InRange(r.transform.eulerAngles.y, 70f, 110f));
        Assert.Contains(second, r => Mathf.Abs(r.transform.eulerAngles.y - 90) > 3);
    }

    [Fact]
    public void mortarBombArcsLandsAndBurstsIntoClusterRounds()
    {
        Game.arena(bots: false);
        Mortar mortar = Game.gun<Mortar>(new Vector3(-10, 1, 0));
        // the bomb's colour passes on to its clusters
        mortar.setBulletColor(new Color(0, 0, 1));
        Game.fire(mortar, true);
        Game.run(0.02f);
        Game.fire(mortar, false);
        ClusterBombController bomb = Assert.Single(Object.FindObjectsOfType<ClusterBombController>());
        float top = 0;
        // tracks the highest point for up to two seconds, until the bomb is gone
        for (int i = 0; i < 100 && bomb != null; i++)
        {
            top = System.Math.Max(top, bomb.transform.position.y);
            Game.run(0.02f);
        }
        Game.run(0.02f);
        Assert.True(bomb == null);
        Assert.True(top > 4);
        ClusterController[] clusters = Object.FindObjectsOfType<ClusterController>();
        Assert.Equal(12, clusters.Length);
        // 12 clusters, all landed past x -3, blue and at 10 damage
        Assert.All(clusters, c => Assert.True(c.transform.position.x > -3 && Game.color(c).b == 1 && Game.color(c).r == 0 && c.getBulletDamage() == 10));
    }

    // the smallest charge-up weapon a weapon author would write
    class ChargeGun : ChargeUpWeapon
    {
        /// <summary>
        /// counts calls of the fire callback
        /// </summary>
        public int shots;

        public ChargeGun() : base(0.5f, "Charge Gun")
        {
            rateOfCharging = 0.5f;
            maxChargeLevel = 5;
        }

        void Update()
        {
            // chargeAndFire is called every frame with the callback it runs on a shot
            chargeAndFire(() => shots++);
        }
    }

    [Fact]
    public void chargeUpWeaponChargesWhileHeldFiresOnReleaseAndAtItsRateWhenItNeedsNoCharging()
    {
        Game.arena(bots: false);
        ChargeGun gun = Game.gun<ChargeGun>(Vector3.zero);
        Game.fire(gun, true);
        Game.run(1);
        // one second held reaches the maximum charge of 5 without firing
        Assert.Equal(5, gun.getChargeLevel());
        Assert.True(gun.getMaxCharge());
        Assert.Equal(0, gun.shots);
        Game.fire(gun, false);
        Game.run(0.02f);
        // release fires once and clears the charge
        Assert.Equal(1, gun.shots);
        Assert.Equal(0, gun.getChargeLevel());

        Game.run(1);
        gun.setRequiresCharging(false);
        Game.fire(gun, true);
        Game.run(1.1f);
        // three shots in 1.1 s held, at about 0, 0.5 and 1.0 s, making four with the charged one
        Assert.Equal(4, gun.shots);
    }

    [Fact]
    public void roundsHurtWhatTheyHitButSpareTheirOwnSideAndAnUnhurtablePlayer()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        Game.run(0.6f);
        MachineGunShotController bullet = Game.controller.loader.bullet;
        EnemyTurretController turret = Game.turret(new Vector3(-15, 1.5f, 15));
        // one target of each kind, the player last
        ActiveObject[] targets = { Game.box<BreakableWallController>("BreakableWall", new Vector3(5, 1, 5)), turret, Game.spinTurret(new Vector3(5, 1, -5)), Game.bot(repeaterBot, new Vector3(-15, 0.5f, -15)), player };
        // each target's own side; the wall has none and is skipped
        string[] own = { null, "Turret", "Spin Turret", "Bot", "Player" };
        Game.run(0.1f);
        for (int i = 0; i < targets.Length; i++)
            if (own[i] != null) Game.round(bullet, targets[i].transform.position, 0, own[i], 10);
        Game.run(0.1f);
        // none is hurt: the bot's 80 is its full health
        Assert.Equal(new[] { 100, 100, 100, 80, 100 }, targets.Select(t => t.getCurrentHealth()));
        for (int i = 0; i < targets.Length; i++)
            Game.round(bullet, targets[i].transform.position, 0, i == 4 ? "Turret" : "Player", 10, turret.gunController.gameObject);
        Game.run(0.04f);
        Assert.Equal(new[] { 90, 90, 90, 70, 90 }, targets.Select(t => t.getCurrentHealth()));
        Assert.Equal(70, ((BotController)targets[3]).healthBar.slider.value);
        Assert.Equal("Spin Player", targets[2].getLastDamagedBy());
        // an unhurtable player keeps its 90
        player.setPlayerCanBeDamaged(false);
        Game.round(bullet, player.transform.position, 0, "Turret", 10, turret.gunController.gameObject);
        Game.run(0.04f);
        Assert.Equal(90, player.getCurrentHealth());
    }

    [Fact]
    public void killedByNamesTheBotTurretOrSpinTurretThatShot()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        BotController bot = Game.bot(repeaterBot, new Vector3(-15, 0.5f, -15));
        TurretGunController turret = Game.turret(new Vector3(-15, 1.5f, 15)).gunController;
        Game.spinTurret(new Vector3(15, 1, -15));
        Game.run(0.02f);
        // the turret's weapon becomes the Shotgun on its gun, which is what the killed-by name
        // reports
        turret.weapon = turret.GetComponent<Shotgun>();
        GameObject[] shooters = { bot.gunController.gameObject, turret.gameObject, Object.FindObjectsOfType<SpinTurretGunController>()[0].gameObject };
        string[] owners = { "Bot", "Turret", "Spin Turret" };
        List<string> names = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // one-damage rounds so the player survives all three
            Game.round(Game.controller.loader.bullet, player.transform.position, 0, owners[i], 1, shooters[i]);
            Game.run(0.04f);
            names.Add(player.getLastDamagedBy());
        }
        // each name joins the shooter's weapon with its kind
        Assert.Equal(new[] { "Repeater Bot", "Shotgun Turret", "Repeater Spin Turret" }, names);
    }

    [Fact]
    public void groundAndWallsStopRoundsThatBreakOnImpactAndALaserWallStopsAllRoundsWhileOn()
    {
        Game.arena(bots: false);
        laserWallController laser = Game.box<laserWallController>("LaserWall", new Vector3(-5, 1, 0), 2, true);
        PrefabLoader loader = Game.controller.loader;
        Game.run(0.1f);
        // two rounds toward the east wall, one flying into the ground at y 0, and two through the
        // laser wall at x -5
        BulletController[] rounds = {
            Game.round(loader.bullet, new Vector3(18, 1, 5), 90, "Player", 10),
            Game.round(loader.railgunShot, new Vector3(18, 1, -5), 90, "Player", 10),
            Game.round(loader.bullet, new Vector3(3, 0, 3), 0, "Player", 10),
            Game.round(loader.bullet, new Vector3(-2, 1, 0), -90, "Player", 10),
            Game.round(loader.railgunShot, new Vector3(-2, 1, 0.5f), -90, "Player", 10) };
        Game.run(0.5f);
        // only the railgun round heading east survives; the laser stops the railgun round too
        Assert.Equal(new[] { false, true, false, false, false }, rounds.Select(r => r != null));
        // by about 4.2 s the laser is off
        Game.run(3.6f);
        Assert.False(laser.isOn);
        MachineGunShotController through = Game.round(loader.bullet, new Vector3(-2, 1, 0), -90, "Player", 10);
        Game.run(0.6f);
        // with it off a round passes beyond x -6
        Assert.True(through != null && through.transform.position.x < -6);
    }
}
