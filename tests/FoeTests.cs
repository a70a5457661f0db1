using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class FoeTests
{
    static float flatDistance(Component a, Vector3 b)
    {
        return Vector2.Distance(new Vector2(a.transform.position.x, a.transform.position.z), new Vector2(b.x, b.z));
    }

    [Fact]
    public void botsChaseAndShootThePlayerOnTheirLevelHeadForATeleporterWhenItIsAboveAndRegroupWithoutIt()
    {
        Game.arena();
        PlayerController player = Game.playerAt(8, 0);
        InputAction.Perform("GodMode");
        Game.run(5);
        BotController[] bots = Object.FindObjectsOfType<BotController>();
        Assert.All(bots, b => Game.near(3, flatDistance(b, player.transform.position), 0.1f));
        Assert.True(player.getCurrentHealth() < 100);
        Assert.Equal(new[] { "Repeater", "Shotgun", "Railgun" }, bots.Select(b => b.gunController.weaponNameText.text));

        Vector3 pad = new Vector3(-10, 0.5f, 10);
        Build.box("Pad", "BottomTeleporter", null, pad, Vector3.one, true, true);
        player.transform.position = new Vector3(8, 6, 0);
        Game.run(0.1f);
        Assert.All(bots, b => Assert.True(b.seekingTeleporter && b.teleporterPosition == pad && b.gunController.targetPlayer == null));

        player.gameObject.SetActive(false);
        Game.run(3);
        Assert.All(bots, b => Assert.True(!b.seekingTeleporter && flatDistance(b, Vector3.zero) < 0.01f));
    }

    [Fact]
    public void aBotThePlayerDestroysScoresEveryThirdKillDropsAWeaponUpgradeAndTheBotReturnsAfterThreeSeconds()
    {
        Game.arena();
        Game.playerAt(0, 0);
        InputAction.Perform("GodMode");
        ScoreManager score = Game.controller.scoreManager;
        score.incrementScore(2);
        BotController bot = Game.bot("Repeater");
        bot.setLastDamagedBy("Player");
        bot.setCurrentHealth(0);
        Game.run(0.04f);
        Assert.Equal(3, score.getScore());
        Assert.Null(Game.bot("Repeater"));
        Assert.Equal(1, Game.count<WeaponUpgrade>());
        Assert.Equal(75, Game.count<GenericParticle>());
        Game.run(3.06f);
        BotController back = Game.bot("Repeater");
        Assert.Equal(80, back.getCurrentHealth());
        Assert.Contains(GameObject.FindGameObjectsWithTag("RespawnPoint"), p => Vector3.Distance(p.transform.position, back.transform.position) < 1);

        back.setLastDamagedBy("Turret");
        back.setCurrentHealth(0);
        Game.run(0.04f);
        Assert.Equal(3, score.getScore());
        Assert.Equal(1, Game.count<WeaponUpgrade>());
    }

    [Fact]
    public void everyThirtySecondsBotsHitHarderUpToOnePointFiveThenFireFasterAndAtOneSecondTheyGoBack()
    {
        Game.arena();
        GameManagerTimer timer = Game.controller.gameManagerTimer;
        Weapon weapon = Game.bot("Shotgun").gunController.activeWeapon;
        timer.currentPlayerTime = 29.99f;
        Game.run(0.02f);
        Game.near(0.6f, weapon.getBulletDamageModifier(), 0.001f);
        weapon.setBulletDamageModifier(1.5f);
        timer.currentPlayerTime = 59.99f;
        Game.run(0.02f);
        Game.near(1.5f, weapon.getBulletDamageModifier(), 0.001f);
        Game.near(1.2f, weapon.getTimeBetweenShotsModifier(), 0.001f);
        timer.currentPlayerTime = 0.99f;
        Game.run(0.02f);
        Assert.Equal(0.5f, weapon.getBulletDamageModifier());
        Assert.Equal(1.25f, weapon.getTimeBetweenShotsModifier());
    }

    [Fact]
    public void enemyTurretRisesFiresAtThePlayerInItsBoundaryThenBurstsDropsScrapAndRisesAgain()
    {
        Game.arena(bots: false);
        PlayerController player = Game.playerAt(0, 0);
        InputAction.Perform("GodMode");
        EnemyTurretController turret = Game.turret(new Vector3(5, -2, 0));
        Game.run(1.5f);
        Game.near(1.5f, turret.transform.position.y, 0.06f);
        Game.run(1.5f);
        Assert.True(player.getCurrentHealth() < 100);
        Assert.Contains(turret.gunController.weaponName.text, new[] { "Repeater", "Shotgun", "Railgun", "Minigun" });

        turret.setCurrentHealth(0);
        Game.run(0.04f);
        Assert.False(turret.gameObject.activeSelf);
        Assert.Equal(1, Game.count<ScrapHealth>());
        Assert.Equal(75, Game.count<GenericParticle>());
        Game.run(10.1f);
        EnemyTurretController back = Assert.Single(Object.FindObjectsOfType<EnemyTurretController>());
        Assert.InRange(back.transform.position.y, -2f, 1f);
        Game.run(1.5f);
        Game.near(1.5f, back.transform.position.y, 0.06f);
    }

    [Fact]
    public void spinTurretRisesSpinsFiresAllTheTimeAndDropsInvincibilityAtNoHealth()
    {
        Game.arena(bots: false);
        SpinTurretController spin = Game.spinTurret(new Vector3(0, -1, 0));
        Game.run(1.1f);
        Game.near(1, spin.transform.position.y);
        float yaw = spin.transform.eulerAngles.y;
        HashSet<MachineGunShotController> seen = new HashSet<MachineGunShotController>(Object.FindObjectsOfType<MachineGunShotController>());
        Game.run(2);
        Game.near(yaw + 75, spin.transform.eulerAngles.y, 1);
        Assert.True(Game.fresh(seen).Length >= 5);

        spin.setCurrentHealth(0);
        Game.run(0.04f);
        Assert.False(spin.gameObject.activeSelf);
        Assert.Equal(1, Game.count<Invincibility>());
        Game.run(5.1f);
        Assert.Single(Object.FindObjectsOfType<SpinTurretController>());
    }
}
