/*
 * tests of pickups and hazards, each built from a box with its script or taken from the loader's
 * prefabs. touch sets the player onto an object for two frames and then away, so a trigger fires
 * once without the player staying to take a returned pickup. Each test then runs for set times and
 * checks health, speed, modifiers, colours and timers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class WorldTests
{
    // a respawning pickup as a level designer puts one in
    static T pickup<T>(string tag, float respawnTime) where T : PermenantPickupController
    {
        // a trigger box at (5, 0.5, 5)
        T pickup = Game.box<T>(tag, new Vector3(5, 0.5f, 5), 1, true);
        pickup.respawnTime = respawnTime;
        // the respawn bar goes in the pickup's boostBar field
        pickup.boostBar = Build.bar(pickup.transform, "RespawnBar");
        return pickup;
    }

    // the player steps onto the object and off again
    static void touch(PlayerController player, Component thing, float thenWait = 0.2f)
    {
        player.transform.position = thing.transform.position;
        Game.run(0.04f);
        // off to a spot clear of every object these tests place
        player.transform.position = new Vector3(0, 0.5f, -10);
        Game.run(thenWait);
    }

    [Fact]
    public void healPickupRestoresTwentyUpToTheMaximumGoesFaintAndComesBackAfterItsRespawnTime()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        HealPickup heal = pickup<HealPickup>("HealPickup", 2);
        Game.run(2.1f);
        player.setCurrentHealth(50);
        touch(player, heal, 1);
        // 50 + 20 = 70
        Assert.Equal(70, player.getCurrentHealth());
        // about one second into the two-second wait the pickup is faint and its bar reads about 1
        Game.near(0.1f, Game.color(heal).a);
        Game.near(1, heal.boostBar.slider.value, 0.1f);
        Game.run(1.1f);
        Assert.Equal(1, Game.color(heal).a);
        player.setCurrentHealth(90);
        touch(player, heal);
        // 90 + 20 stops at the maximum of 100
        Assert.Equal(100, player.getCurrentHealth());
    }

    [Fact]
    public void respawningPickupsRaiseMaxHealthAndSpeedUpToTheirCapsGiveUnlimitedBoostAndWeaponsOrTheirAmmo()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        MaxHealthPickup health = pickup<MaxHealthPickup>("MaxHealthPickup", 0.1f);
        SpeedPickup speed = pickup<SpeedPickup>("SpeedPickup", 0.1f);
        speed.transform.position = new Vector3(-5, 0.5f, 5);
        Game.run(0.2f);
        // starting from 110, each touch adds 25 up to 150: 135, 150, 150; speed 6 goes 7, 8, 8
        player.setCurrentMaxHealth(110);
        int[] maxHealth = new int[3], barMax = new int[3], maxSpeed = new int[3];
        for (int i = 0; i < 3; i++)
        {
            touch(player, health);
            touch(player, speed);
            maxHealth[i] = player.getCurrentMaxHealth();
            barMax[i] = (int)player.healthBar.slider.maxValue;
            maxSpeed[i] = player.getUpdatedMaxSpeed();
        }
        Assert.Equal(new[] { 135, 150, 150 }, maxHealth);
        Assert.Equal(maxHealth, barMax);
        Assert.Equal(new[] { 7, 8, 8 }, maxSpeed);

        TemporarySpeedPickup boost = pickup<TemporarySpeedPickup>("TemporarySpeedPickup", 0.1f);
        WeaponPickup weapon = pickup<WeaponPickup>("WeaponPickup", 0.1f);
        weapon.transform.position = new Vector3(-5, 0.5f, 5);
        // index 1 is the shotgun's slot
        weapon.weaponIndex = 1;
        Game.run(0.2f);
        touch(player, boost);
        Assert.True(player.unlimitedBoost);
        // a ten-second unlimited boost, over when ten seconds have run
        Assert.Equal("Unlimited Boost: 10", Game.controller.uiTextManager.powerupText.text);
        WeaponController gun = player.gunController;
        touch(player, weapon);
        Assert.Same(gun.shotgun, gun.inventory[1]);
        gun.shotgun.setCurrentAmmo(3);
        // touching again with the shotgun already carried refills it from 3 to 10
        touch(player, weapon);
        Assert.Equal(10, gun.shotgun.getCurrentAmmo());
        Game.run(10);
        Assert.False(player.unlimitedBoost);
    }

    [Fact]
    public void fadingPickupsRaiseTheirStatsButNotPastTheirCapsAndGoWithTheirParent()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        Game.run(0.5f);
        WeaponController gun = player.gunController;
        PrefabLoader loader = Game.controller.loader;
        MonoBehaviour[] drops = { loader.scrapHealth, loader.bulletDamage, loader.bulletSpeed, loader.timeBetweenShots, loader.weaponUpgrade, loader.invincibility };
        foreach (MonoBehaviour drop in drops)
        {
            // each drop a fresh instance at the pickup spot
            touch(player, Object.Instantiate(drop, new Vector3(5, 0.5f, 5), Quaternion.identity));
        }
        // scrap health adds 10 to the maximum, 100 to 110
        Assert.Equal(110, player.getCurrentMaxHealth());
        Assert.Equal(110, player.healthBar.slider.maxValue);
        // damage and speed up 0.1 each, time between shots down 0.05
        Assert.Equal(new[] { 1.1f, 1.1f, 0.95f }, new[] { gun.getBulletDamageModifier(), gun.getBulletSpeedModifier(), gun.getTimeBetweenShotsModifier() });
        Assert.Equal(2, gun.currentWeapon.getWeaponUpgradeLevel());
        Assert.False(player.canPlayerBeDamaged());
        Assert.Equal("Invulnerability: 5", Game.controller.uiTextManager.powerupText.text);
        // a taken drop leaves nothing behind, parent included
        Assert.Equal(0, Game.count<TemporaryPickupController>() + Game.count<ScrapHealth>() + Game.count<Invincibility>());
        Game.run(5);
        Assert.True(player.canPlayerBeDamaged());

        // stats set at their caps
        player.setCurrentMaxHealth(200);
        gun.setBulletDamageModifier(0.4f);
        gun.currentWeapon.setWeaponUpgradeLevel(4);
        foreach (MonoBehaviour drop in new[] { drops[0], drops[1], drops[4] })
        {
            touch(player, Object.Instantiate(drop, new Vector3(5, 0.5f, 5), Quaternion.identity));
        }
        // so those three drops are not taken and stay in the scene
        Assert.Equal(3, Game.count<TemporaryPickupController>());
        Assert.Equal(new[] { 200, 4 }, new[] { player.getCurrentMaxHealth(), gun.currentWeapon.getWeaponUpgradeLevel() });
    }

    [Fact]
    public void aFadingPickupFadesOverItsLifetimeThenGoesWithItsParent()
    {
        Game.arena(bots: false);
        ScrapHealth scrap = Object.Instantiate(Game.controller.loader.scrapHealth, new Vector3(5, 0.5f, 5), Quaternion.identity);
        Game.run(15);
        // half faded at 15 s of a 30 s life, gone with its parent by 30.1 s
        Game.near(0.5f, Game.color(Assert.Single(Object.FindObjectsOfType<ScrapHealthPickup>())).a, 0.01f);
        Game.run(15.1f);
        Assert.True(scrap == null);
    }

    [Fact]
    public void scrapSpeedPickupStaysToBeTakenAndRaisesTheSpeed()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        GameObject scrap = Build.child(null, "ScrapSpeed", new Vector3(5, 0.5f, 5));
        // the pickup is a child box of an empty parent
        Build.box("Pickup", "ScrapSpeedPickup", scrap.transform, Vector3.zero, Vector3.one * 0.5f, true, true).AddComponent<ScrapSpeedPickup>();
        Game.run(1);
        Assert.True(scrap != null);
        touch(player, scrap.transform);
        Assert.Equal(7, player.getUpdatedMaxSpeed());
        // taking it removes the parent as well
        Assert.True(scrap == null);
    }

    [Fact]
    public void laserWallIsOnForFourSecondsThenOffForEightAndWhileOnHurtsThePlayerTwoAStep()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        Game.run(0.6f);
        // the wall is dropped onto the player
        laserWallController laser = Game.box<laserWallController>("LaserWall", player.transform.position, 2, true);
        Game.run(0.1f);
        // two a step, so 100 → 92 is four steps in that 0.1 s
        Assert.Equal(92, player.getCurrentHealth());
        Assert.Equal("Laser Wall", player.getLastDamagedBy());
        // god mode keeps it alive while the wall keeps burning
        InputAction.Perform("GodMode");
        Game.run(4);
        Assert.False(laser.isOn);
        int health = player.getCurrentHealth();
        // 7.9 s into the off phase no harm yet and the wall shows at 0.2 alpha; it is on again by
        // 12.1 s
        Game.run(7.9f);
        Assert.Equal(health, player.getCurrentHealth());
        Assert.Equal(0.2f, Game.color(laser).a);
        Game.run(0.2f);
        Assert.True(laser.isOn && player.getCurrentHealth() < health);
    }

    [Fact]
    public void spikesHurtByFifteenPlusSpeedAndThrowThePlayerBack()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        Game.box<SpikeController>("Untagged", new Vector3(3, 0.5f, 0));
        InputAction.Perform("Move", new Vector2(1, 0));
        float x = 0;
        // steps until the first hurt or until past x 5
        while (player.getCurrentHealth() == 100 && x < 5)
        {
            x = player.transform.position.x;
            Game.run(0.02f);
        }
        // 15 plus speed 6: 100 → 79
        Assert.Equal(79, player.getCurrentHealth());
        x = player.transform.position.x;
        Game.run(0.02f);
        // the next frame moves it back along -x, ending at or behind x 2
        Assert.True(player.transform.position.x < x);
        Game.run(0.1f);
        Assert.True(player.transform.position.x <= 2);
    }

    [Fact]
    public void fireWallBurnsThePlayerAStepUntilItIsKilledByFire()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        player.setCurrentHealth(10);
        Game.box<UnbreakableWallDamageBoundary>("Untagged", player.transform.position, 2, true);
        Game.run(0.1f);
        // 10 → 6 in 0.1 s, and dead by 0.3 s
        Assert.Equal(6, player.getCurrentHealth());
        Game.run(0.2f);
        Assert.Equal("Killed by: Fire", Game.controller.uiTextManager.killedByText.text);
    }

    [Fact]
    public void breakableWallBreaksAtNoHealthAndReturnsAfterSixSeconds()
    {
        Game.arena(bots: false);
        BreakableWallController wall = Game.box<BreakableWallController>("BreakableWall", new Vector3(5, 1, 5));
        Build.mortal(wall);
        Game.run(0.02f);
        wall.setHealth(0);
        Game.run(0.04f);
        // broken walls are switched off, not destroyed
        Assert.False(wall.gameObject.activeSelf);
        Game.run(5.9f);
        // FindObjectsOfType skips inactive objects, so none is counted until it returns
        Assert.Equal(0, Game.count<BreakableWallController>());
        Game.run(0.2f);
        BreakableWallController back = Assert.Single(Object.FindObjectsOfType<BreakableWallController>());
        Assert.Equal(100, back.getHealth());
        Assert.True(back.transform.position == new Vector3(5, 1, 5));
    }

    [Fact]
    public void tractionOrbDrawsThePlayerAndBotsInItsBoundaryGentlyTowardItAndItsCoreHurts()
    {
        Game.arena(bots: false);
        // player at 10, orb at 15 with a boundary of 14, bot at 18
        PlayerController player = Game.playerAt(10, 0);
        Game.run(0.6f);
        TractionOrbController orb = Game.box<TractionOrbController>("Untagged", new Vector3(15, 0.5f, 0), 1, true);
        orb.gameObject.AddComponent<TractionOrbDamageController>();
        orb.tractionBoundary = Build.boundary(orb.transform, 14);
        BotController bot = Game.bot("Prefabs/Hazards/Bots/MachineGunBot", new Vector3(18, 0.5f, 0));
        // the bot's gun is switched off so it cannot hurt the player
        bot.gunController.enabled = false;
        Game.run(0.3f);
        // in 0.3 s both move a little toward the orb
        Assert.InRange(player.transform.position.x, 10.01f, 10.5f);
        Assert.InRange(bot.transform.position.x, 15.5f, 17.9f);
        player.transform.position = orb.transform.position;
        int health = player.getCurrentHealth();
        Game.run(0.1f);
        // 0.1 s at the core takes 20
        Assert.Equal(health - 20, player.getCurrentHealth());
    }

    [Fact]
    public void aTeleporterPadSendsThePlayerOrABotHeadingForItToTheOtherPadThenBothCoolDown()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        BottomTeleportController bottom = Game.box<BottomTeleportController>("BottomTeleporter", new Vector3(-10, 0.5f, -10), 1, true);
        TopTeleportController top = Game.box<TopTeleportController>("TopTeleporter", new Vector3(10, 6, 10), 1, true);
        // pads linked both ways, each with a boundary around the other pad
        bottom.top = top;
        top.bottom = bottom;
        bottom.topBoundary = Build.boundary(top.transform, 6);
        top.bottomBoundary = Build.boundary(bottom.transform, 6);
        BotController bot = Game.bot("Prefabs/Hazards/Bots/MachineGunBot", new Vector3(-10, 0.5f, -4));
        // Game.bot leaves bots at speed 0, so this one is given speed to walk
        bot.agent.speed = 7;
        // the player waits on the upper level near the top pad
        player.transform.position = new Vector3(13, 6, 10);
        Game.run(1.5f);
        Assert.True(bot.transform.position.y == 6 && bot.seekingTeleporter == false);
        Assert.True(bottom.used && top.used);
        // used pads are tinted, red 0.9 and alpha 0.8
        Assert.Equal(new[] { 0.9f, 0.8f }, new[] { Game.color(top).r, Game.color(top).a });
        // the player moves off so nothing uses the pads during the cooldown
        player.transform.position = new Vector3(10, 6, 25);
        Game.run(4);
        // four seconds later both are free again and untinted
        Assert.False(bottom.used || top.used);
        Assert.Equal(1, Game.color(top).g);

        player.transform.position = bottom.transform.position;
        Game.run(0.04f);
        // stepping onto the bottom pad puts the player within about two units of the top one
        Assert.True(Vector3.Distance(player.transform.position, top.transform.position) < 2.01f);
    }
}
