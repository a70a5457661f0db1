/*
 * tests that drive the player the way a user would: each one loads a fresh arena through
 * Game.arena, mostly without bots, puts the player in place with Game.playerAt, then performs and
 * cancels named input actions between Game.run calls and checks positions, health, weapons and HUD
 * text afterwards. A performed action stays in effect across every later run until it is
 * cancelled, so each test lets go of Move or Shoot before a check that needs the player still or
 * idle. Every test reloads the same scene, which is why the assembly turns off parallel test runs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void arenaStartLoadsThePrefabsAndPutsEachMechOnItsOwnRespawnPoint()
    {
        // bots left on, so the arena holds the player and the spawner's starting bots
        Game.arena();
        PrefabLoader loader = Game.controller.loader;
        // every public instance field PrefabLoader declares itself must hold an asset; the cast
        // makes != use Unity's object comparison, so a missing or destroyed reference fails, and
        // the field name is the failure message
        foreach (FieldInfo field in typeof(PrefabLoader).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            Assert.True((UnityEngine.Object)field.GetValue(loader) != null, field.Name);
        GameObject[] points = GameObject.FindGameObjectsWithTag("RespawnPoint");
        // taken counts distinct respawn points with a bot or the player within half a unit; a mech
        // off every point gives -1 and is filtered out, and two mechs on one point count once
        Func<int> taken = () => GameObject.FindGameObjectsWithTag("Bot").Append(Game.player.gameObject)
            .Select(m => Array.FindIndex(points, p => Vector3.Distance(p.transform.position, m.transform.position) < 0.5f)).Where(i => i >= 0).Distinct().Count();
        // three bots plus the player on four different points
        Assert.Equal(4, taken());
        Assert.Equal("Bots Destroyed: 0", Game.controller.scoreManager.scoreText.text);
        Assert.Equal("Current Time: 0", Game.controller.gameManagerTimer.textCurrentTime.text);

        // more mechs than points: every point is taken, then they share
        GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<ObjectSpawner>().spawnInitialBots(2);
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("Bot").Length);
        // nine mechs now but eight distinct points, so not every mech has a point of its own
        Assert.Equal(8, taken());
    }

    [Fact]
    public void moveInputMovesTheGroundedPlayerAtSpeedSixTurnsItAndStopsOnRelease()
    {
        // no bots, so nothing can block or shoot the player during the timed moves
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        InputAction.Perform("Move", new Vector2(1, 0));
        Game.run(1);
        // one second at speed six from x 0 gives about 6; the tolerance covers frame steps
        Game.near(6, player.transform.position.x, 0.15f);
        Assert.True(player.transform.forward.x > 0.99f);
        // Vector3 == is Unity's approximate equality; the camera sits 20 up and 10 behind the
        // player
        Assert.True(player.transform.position + new Vector3(0, 20, -10) == GameObject.FindGameObjectWithTag("MainCamera").transform.position);
        InputAction.Cancel("Move");
        // one short run lets the release take effect before x is sampled, so the next half second
        // must show no sliding at all
        Game.run(0.04f);
        float x = player.transform.position.x;
        Game.run(0.5f);
        Assert.Equal(x, player.transform.position.x);

        // a wall stops it inside the arena
        InputAction.Perform("Move", new Vector2(0, 1));
        Game.run(4);
        // four seconds at six would reach z 24, so stopping at 19.5 shows a wall holds it
        Game.near(19.5f, player.transform.position.z, 0.001f);
        InputAction.Cancel("Move");
        Game.run(0.5f);
        Game.near(19.5f, player.transform.position.z, 0.001f);
    }

    [Fact]
    public void withNoGroundUnderThePlayerMoveInputDoesNothing()
    {
        Game.arena(bots: false);
        // x 100 is off the arena floor
        PlayerController player = Game.playerAt(100, 0);
        InputAction.Perform("Move", new Vector2(1, 0));
        Game.run(0.5f);
        // exact equality: not even one frame of movement
        Assert.Equal(100, player.transform.position.x);
    }

    [Fact]
    public void boostDoublesTheSpeedWhileItLastsThenRechargesBeforeItCanBeUsedAgain()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(-15, 0);
        InputAction.Perform("Boost");
        InputAction.Perform("Move", new Vector2(1, 0));
        Game.run(1);
        // boosted speed 12 for one second carries it from -15 to about -3
        Game.near(-3, player.transform.position.x, 0.3f);
        Game.near(55, player.boostBar.slider.value, 0.5f);
        InputAction.Cancel("Move");
        // 2.8 more seconds is enough for the bar to run nearly empty; getCurrentSpeed reports the
        // set speed, which is back to six though Move is released
        Game.run(2.8f);
        Assert.Equal(6, player.getCurrentSpeed());
        float empty = player.boostBar.slider.value;
        Assert.True(empty < 2);
        Game.run(1);
        // the bar refills about 25 in a second, yet speed stays six because Boost is not usable
        // again while recharging
        Game.near(empty + 25, player.boostBar.slider.value, 0.6f);
        Assert.Equal(6, player.getCurrentSpeed());
    }

    [Fact]
    public void aimTurnsTheGunAndShootFiresTheCurrentWeaponFromTheFirePointAlongIt()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        WeaponController gun = player.gunController;
        InputAction.Perform("Aim", new Vector2(1, 0));
        Game.run(0.5f);
        // aim stick (1, 0) turns the gun to yaw 90, facing +x
        Game.near(90, gun.transform.eulerAngles.y, 1);
        InputAction.Perform("Shoot");
        Game.run(0.1f);
        // exactly one round after 0.1 s, since the next repeater shot is 0.4 s away
        MachineGunShotController round = Assert.Single(UnityEngine.Object.FindObjectsOfType<MachineGunShotController>());
        Assert.True(round.transform.position.x > gun.firePoint.position.x);
        Game.near(gun.firePoint.position.z, round.transform.position.z, 0.01f);
        Assert.Equal("Repeater: Unlimited", player.textWeaponAmmo.text);
        Assert.Equal(0.4f, player.timeBetweenShotsBar.slider.maxValue);

        // Shoot is released and a frame passes first, because ChangeWeapon is ignored while firing
        InputAction.Cancel("Shoot");
        Game.run(0.02f);
        // the shotgun is put in slot 1 directly, as a pickup does
        gun.inventory[1] = gun.shotgun;
        InputAction.Perform("ChangeWeapon");
        InputAction.Perform("Shoot");
        Game.run(0.1f);
        Assert.Equal("Shotgun: 9 / 10", player.textWeaponAmmo.text);
        Assert.Equal(0.8f, player.timeBetweenShotsBar.slider.maxValue);
        // 0.1 s after firing the bar reads about 0.8 - 0.1 = 0.7, the time left to the next shot
        Game.near(0.7f, player.timeBetweenShotsBar.slider.value, 0.03f);
    }

    [Fact]
    public void changeWeaponStepsToTheNextCarriedWeaponWrappingRoundButNotWhileFiring()
    {
        Game.arena(bots: false);
        WeaponController gun = Game.playerAt(0, 0).gunController;
        // only slots 0, 2 and 5 are filled, so stepping skips the empty ones and wraps from 5 back
        // to 0
        gun.inventory[2] = gun.railgun;
        gun.inventory[5] = gun.cannon;
        string[] seen = new string[3];
        for (int i = 0; i < 3; i++)
        {
            InputAction.Perform("ChangeWeapon");
            seen[i] = gun.currentWeapon.getWeaponName();
        }
        Assert.Equal(new[] { "Railgun", "Cannon", "Repeater" }, seen);
        // with Shoot held the next ChangeWeapon is refused
        InputAction.Perform("Shoot");
        InputAction.Perform("ChangeWeapon");
        Assert.Equal("Repeater", gun.currentWeapon.getWeaponName());
    }

    [Fact]
    public void atNoHealthThePlayerBreaksUpAndReturnsUnhurtAtARespawnPointAfterTwoSeconds()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        Game.run(1);
        // the killer is set before health drops so the killed-by text can name it
        player.setLastDamagedBy("Repeater Bot");
        player.setCurrentHealth(0);
        Game.run(0.04f);
        Assert.Null(Game.player);
        // the broken-up player leaves 75 particle pieces
        Assert.Equal(75, Game.count<GenericParticle>());
        UITextManager ui = Game.controller.uiTextManager;
        Assert.True(ui.killedByCanvas.enabled);
        Assert.Equal("Killed by: Repeater Bot", ui.killedByText.text);
        GameManagerTimer timer = Game.controller.gameManagerTimer;
        // about 1.14 s alive: 0.1 from playerAt, 1 run, 0.04 after the kill
        Game.near(1.14f, timer.previousplayerTime);
        Game.near(1.14f, timer.longestPlayerTime);
        Assert.Equal(0, timer.currentPlayerTime);

        // at about 1.84 s after death it is still gone; by 2.24 s it is back
        Game.run(1.8f);
        Assert.Null(Game.player);
        Game.run(0.4f);
        PlayerController back = Game.player;
        Assert.Equal(100, back.getCurrentHealth());
        Assert.Contains(GameObject.FindGameObjectsWithTag("RespawnPoint"), p => p.transform.position == back.transform.position);
        // briefly unhurtable after returning, damageable again 0.6 s later
        Assert.False(back.canPlayerBeDamaged());
        Game.run(0.6f);
        Assert.True(back.canPlayerBeDamaged());

        // with someone near every respawn point, it returns all the same
        GameObject[] points = GameObject.FindGameObjectsWithTag("RespawnPoint");
        // all points but the first are switched off and the player stands on it, so the only point
        // is occupied
        foreach (GameObject point in points.Skip(1)) point.SetActive(false);
        back.transform.position = points[0].transform.position;
        Game.run(0.1f);
        back.setCurrentHealth(0);
        Game.run(2.1f);
        Game.near(0, Vector3.Distance(points[0].transform.position, Game.player.transform.position));
    }

    [Fact]
    public void godModeKeepsThePlayerAlive()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        // in god mode even health -5 leaves the same player object
        InputAction.Perform("GodMode");
        player.setCurrentHealth(-5);
        Game.run(0.1f);
        Assert.Same(player, Game.player);
    }

    [Fact]
    public void changeLevelLoadsTheArenaAfresh()
    {
        Game.arena();
        GameController before = Game.controller;
        PlayerController player = Game.player;
        // a score of 4 so the reset to 0 can be seen
        before.scoreManager.incrementScore(4);
        InputAction.Perform("ChangeLevel");
        Game.run(0.02f);
        // Unity's == null is true for destroyed objects, so the old player and controller went
        // with the reload
        Assert.True(player == null && before == null);
        Assert.Equal(0, Game.controller.scoreManager.getScore());
        Assert.NotNull(Game.player);
        // the reload brings back the three starting bots
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bot").Length);
    }

    [Fact]
    public void hudShowsTheScoreTheTimesAPowerupCountdownAndTheHealthBarColour()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        GameController game = Game.controller;
        game.scoreManager.incrementScore(2);
        // a five-second countdown reads 4 after one second
        game.uiTextManager.setPowerupAndTimer("Invulnerability", 5);
        Game.run(1);
        Assert.Equal("Bots Destroyed: 2", game.scoreManager.scoreText.text);
        Assert.Equal("Current Time: 1", game.gameManagerTimer.textCurrentTime.text);
        Assert.Equal("Previous Time: 0", game.gameManagerTimer.textPreviousTime.text);
        Assert.Equal("Invulnerability: 4", game.uiTextManager.powerupText.text);
        Assert.True(game.uiTextManager.powerupCanvas.enabled);
        player.setCurrentHealth(50);
        Game.run(0.02f);
        // at half health the fill sits halfway, red and green both about 0.5
        Assert.Equal("50/100", player.textHealthBar.text);
        Game.near(0.5f, player.healthBar.fill.color.r);
        Game.near(0.5f, player.healthBar.fill.color.g);
    }

    [Fact]
    public void billboardsFaceTheCameraAndAnUpperPlatformFadesWhileThePlayerIsBelowIt()
    {
        Game.arena();
        PlayerController player = Game.playerAt(0, 0);
        // a four-unit platform at height 5 above the player
        UpperPlatformController platform = Game.box<UpperPlatformController>("Untagged", new Vector3(0, 5, 0), 4);
        Game.run(0.1f);
        Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // billboards turn to the camera's forward direction
        Assert.True(Game.bot("Repeater").healthBar.transform.forward == camera.forward);
        // faint while the player is below, fully opaque once it stands above at y 8
        Game.near(0.1f, Game.color(platform).a);
        player.transform.position = new Vector3(0, 8, 0);
        Game.run(0.02f);
        Assert.Equal(1, Game.color(platform).a);
    }
}
