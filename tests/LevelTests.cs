/*
 * Each test loads a level with Level, then drives it with Run commands (clicks, touches, drags and
 * waits) or with Frames until a condition holds. It checks the outcome through the game's statics,
 * such as GamePlay.playerStatus and the EnemyManager counters, and through what Live, Shown, Count
 * and Output report. Place and Shoot build enemies and bullets straight from the level's prefabs,
 * so a test need not wait for spawning or aiming. Tests that do this usually set
 * EnemyManager.spawnEnemyFlag to 0 first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : World
{
    static GamePlay Game => GamePlay.@delegate;
    static EnemyManager Manager => EnemyManager.@delegate;

    // An enemy from the level's prefab, put where a test needs it, holding a cover point.
    static Enemy Place(Transform prefab, Vector3 position)
    {
        // The prefab is passed as a Transform, so the clone comes back as a Transform, taking its
        // rotation from the prefab's localRotation.
        Enemy e = ((Transform)Object.Instantiate(prefab, position, prefab.localRotation)).GetComponent<Enemy>();
        e.enemyStatus = EnemyStatus.actived;
        // Snipers take the first top cover point and every other prefab the first ground one;
        // tagging it "full" marks it taken, and the kill tests later expect it back at "empty".
        e.enmTargetPoint = prefab == Manager.snipperEnemy ? Manager.topEnmCoverPtArray[0] : Manager.enmCoverPtArray[0];
        e.enmTargetPoint.tag = "full";
        return e;
    }

    static Transform Shoot(Transform prefab, Vector3 from, Vector3 velocity)
    {
        Transform shot = (Transform)Object.Instantiate(prefab, from, Quaternion.identity);
        // The bullet gets its speed straight on its rigidbody, with no shooter, so a test chooses
        // exactly what it crosses.
        shot.rigidbody.velocity = velocity;
        return shot;
    }

    [Fact]
    public void InstructionScreenHoldsTheLevelUntilTapped()
    {
        // With play: false the level waits on its instruction screen: for three seconds the player
        // stays noStatus and nothing spawns, until a click starts play.
        Level(1, play: false);
        Run("wait 3");
        Assert.Equal(PlayerStatus.noStatus, GamePlay.playerStatus);
        Assert.Empty(Live<Enemy>());
        Assert.True(Shown("InstructionScreen"));
        Assert.False(Shown("PauseGame"));
        Run("click 480 320", "wait 0.3");
        Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
        Assert.False(Shown("InstructionScreen"));
        Assert.True(Shown("PauseGame") && Shown("gameplayInterface"));
        Run("wait 1");
        Assert.NotEmpty(Live<Enemy>());
    }

    [Fact]
    public void WavesFillTheCoverAndTheLevelEndsAtTheTotal()
    {
        Level(3);
        // Health this high keeps enemy fire from ending the level during the eight-second wait, so
        // the wave can fill the cover.
        Game.health = 1e6f;
        Run("wait 8");
        Enemy ground = Live<Enemy>().First(e => e.enmType != 0 && e.enemyStatus == EnemyStatus.actived);
        // A ground enemy (enmType not 0) that reached its cover stands exactly on the point with
        // its gun shown and its Run animation off.
        Assert.Equal(ground.enmTargetPoint.position, ground.transform.position);
        Assert.True(ground.gun.renderer.enabled);
        Assert.False(ground.animator.GetBool("Run"));
        Assert.Contains(Live<Enemy>(), e => e.enmType == 0 && e.transform.position.y == 6);
        Assert.Contains(Live<Bots>(), b => true);
        Assert.Contains("audio: player plays bullet", Output);
        Frames(200, () =>
        {
            // Kills every live enemy each frame until the level reports finishedEnm, which in
            // level 3 happens at ten kills.
            foreach (Enemy e in Live<Enemy>()) e.Die(new Ray(e.transform.position, Vector3.forward), 0);
            return GamePlay.playerStatus == PlayerStatus.finishedEnm;
        });
        Assert.Equal("Enemies Killed : 10/10", Manager.txt_Info.text);
        Assert.Equal("Enemies Killed : 10/10", Monitor.enemiesLabel);
        Run("wait 0.1");
        Assert.True(Shown("gameWinMenu"));
        // Each kill frees its cover point, so none is left "full" when the level ends.
        Assert.True(Manager.enmCoverPtArray.All(p => p.tag == "empty"));
    }

    [Fact]
    public void LevelFiveForcesTypeTwoAndTheHintWaitsForAMove()
    {
        Level(5, play: false);
        // The scale is set by hand so the check below can tell that the hint pulses around its own
        // scale: after 0.25 s it differs, yet stays within 0.02 of it.
        Game.indicator.localScale = new Vector3(0.1f, 0.2f, 1);
        Run("wait 1");
        Enemy forced = Live<Enemy>().Single();
        Assert.Equal(2, forced.enmType);
        Assert.False(forced.collider.enabled || forced.neckForType2.collider.enabled);
        Assert.Equal(2, GamePlay.oneTimeFlag);
        Assert.True(Shown("indicator"));
        Vector3 scale = Game.indicator.localScale;
        Run("wait 0.25");
        Assert.NotEqual(scale, Game.indicator.localScale);
        Assert.True((Game.indicator.localScale - new Vector3(0.1f, 0.2f, 1)).magnitude < 0.02f);
        Run("wait 3");
        Assert.Single(Live<Enemy>());
        // A touch at 890,450 is the right move button, as in the move test; only after this move
        // does the flag go from 2 to 3 and do more enemies spawn.
        Run("click 480 320", "touch began 890 450", "wait 3.5");
        Assert.Equal(3, GamePlay.oneTimeFlag);
        Assert.False(Shown("indicator"));
        Assert.True(Live<Enemy>().Count() > 1);
    }

    [Fact]
    public void LevelEightShowsTheBotInformationOnce()
    {
        Level(8);
        // The bot information appears with the first bot, hides after about three seconds and is
        // not shown again for the second bot.
        Frames(8, () => Live<Bots>().Any());
        Run("wait 0.1");
        Assert.True(Shown("bot information"));
        Run("wait 3");
        Assert.False(Shown("bot information"));
        Frames(25, () => Live<Bots>().Count() > 1);
        Assert.Equal(2, Live<Bots>().Count());
        Assert.False(Shown("bot information"));
    }

    [Fact]
    public void FireButtonFiresWhileHeldAndDragsTurnTheCamera()
    {
        Level(1);
        FireBullets fire = Live<FireBullets>().Single();
        // 860,100 is the fire button; holding it for half a second gives three or four shots.
        Run("touch began 860 100", "wait 0.5");
        Assert.Equal(1, FireBullets.isFired);
        Assert.Equal("fire_glow", fire.guiTexture.texture.name);
        // n occurrences split the text into n + 1 pieces; Output keeps growing, so an unchanged
        // count after release means no shot once the touch ended.
        Assert.InRange(Output.Split("plays shoot").Length - 1, 3, 4);
        Run("touch ended 860 100", "wait 0.5");
        Assert.Equal(0, FireBullets.isFired);
        Assert.Equal("fire_normal", fire.guiTexture.texture.name);
        Assert.InRange(Output.Split("plays shoot").Length - 1, 3, 4);
        // Dragging off the button and releasing elsewhere also stops firing.
        Run("touch began 860 100", "touch moved 700 100", "touch ended 700 100", "wait 0.1");
        Assert.Equal(0, FireBullets.isFired);
        ShooterGameCamera aim = fire.cameraRotation;
        // Drags away from the button turn the camera: angleH ends at 30 and angleV at -10, so it
        // faces right and slightly down.
        Run("touch moved 300 300 30 0");
        Assert.Equal(20, aim.angleH, 3);
        Run("touch moved 300 300 30 -45", "wait 0.02");
        Assert.Equal(30, aim.angleH);
        Assert.Equal(-10, aim.angleV);
        Assert.True(Camera.main.transform.forward.x > 0.4f && Camera.main.transform.forward.y < -0.1f);
    }

    [Fact]
    public void BulletsKillEnemiesBreakCoverAndCountBots()
    {
        Level(1);
        // Spawning is turned off so the only targets are the ones placed in the line of fire
        // below.
        EnemyManager.spawnEnemyFlag = 0;
        Enemy body = Place(Manager.enemyPrefabArray[0], new Vector3(-2.7f, 0, 6));
        // One short burst kills the placed enemy, counts the kill, frees its cover point and
        // leaves a ragdoll that is gone within three seconds.
        Run("touch began 860 100", "wait 0.3", "touch ended 860 100", "wait 0.1");
        Assert.True(body == null);
        Assert.Equal(1, EnemyManager.enemiesKilled);
        Assert.Equal("empty", Manager.enmCoverPtArray[0].tag);
        Assert.Single(Live<Ragdoll>());
        Run("wait 3");
        Assert.Empty(Live<Ragdoll>());

        Enemy sniper = Place(Manager.snipperEnemy, new Vector3(-2.7f, -1.05f, 6));
        // Set to 1 so that the decrement on the sniper's death shows as 0.
        Enemy.topAvailableEnemy = 1;
        Run("touch began 860 100", "wait 0.3", "touch ended 860 100", "wait 0.1");
        Assert.True(sniper == null);
        Assert.Equal(0, Enemy.topAvailableEnemy);
        // The sniper's ragdoll is thrown toward negative z, that is toward the player.
        Assert.True(Live<Ragdoll>().Single(r => r.name == "sniper ragdoll(Clone)").mainPart.rigidbody.velocity.z < 0);

        Object.Instantiate(Manager.botsPrefabArray[0], new Vector3(-2.7f, 0.35f, 6), Quaternion.identity);
        Run("touch began 860 100", "wait 0.3", "touch ended 860 100", "wait 0.1");
        Assert.Equal(1, EnemyManager.totalBotsKilled);
        Assert.Empty(Live<Bots>());

        EnemyCoverPointHealth block = Live<EnemyCoverPointHealth>().First();
        Vector3 to = block.transform.position - Game.muzzle.position;
        ShooterGameCamera aim = Camera.main.GetComponent<ShooterGameCamera>();
        // Yaw from the horizontal offset and pitch with its sign flipped, so a target below gives
        // a negative angleV; for to = (0, -1, 1), angleH is 0 and angleV is -45.
        aim.angleH = Mathf.Rad2Deg * System.MathF.Atan2(to.x, to.z);
        aim.angleV = -Mathf.Rad2Deg * System.MathF.Atan2(-to.y, new Vector3(to.x, 0, to.z).magnitude);
        Run("wait 0.02", "touch began 860 100");
        Frames(1, () => block.health < 5);
        // Frames stops at the first hit, leaving health at 4; the block survives it and a few more
        // frames of fire destroy it, leaving five smoke clones.
        Assert.Equal(4, block.health);
        Assert.True(block != null);
        Frames(3, () => block == null);
        Assert.True(block == null);
        Assert.Equal(5, Count("enemy cover smoke(Clone)"));
    }

    [Fact]
    public void MovesGoBetweenCoverPositions()
    {
        Level(1);
        // 890,450 is the right move button; mid-move animationStatus is 1, the player is between
        // the covers and both buttons are off.
        Run("touch began 890 450", "wait 0.25");
        Assert.Equal(1, Game.animationStatus);
        Assert.InRange(GamePlay.player.position.x, -2.9f, 2.9f);
        Assert.False(Game.leftButton.enabled || Game.rightButton.enabled);
        Run("wait 0.3");
        Assert.Equal(new Vector3(3, 0, 0), GamePlay.player.position);
        // At the right-hand cover only the left button is on.
        Assert.True(Game.leftButton.enabled && !Game.rightButton.enabled);
        // With animationStatus forced to 1 the left press is ignored; reset to 0, the same press
        // carries the player from x 3 to x -3.
        Game.animationStatus = 1;
        Run("touch began 70 450", "wait 0.6");
        Assert.Equal(3, GamePlay.player.position.x);
        Game.animationStatus = 0;
        Run("touch began 70 450", "wait 0.6");
        Assert.Equal(-3, GamePlay.player.position.x);
    }

    [Fact]
    public void EnemyBulletsHitCoverProtectorAndPlayer()
    {
        Level(1);
        EnemyManager.spawnEnemyFlag = 0;
        Transform bullet = Manager.enemyPrefabArray[0].GetComponent<Enemy>().bullet;
        PlayerCoverPointHealth cover = Live<PlayerCoverPointHealth>().First(c => c.transform.position.x < 0);
        Vector3 v = new Vector3(0, 0, -12);
        // These shots hit the left cover: four leave its health at 1 and the fifth destroys it.
        for (int i = 0; i < 4; i++) { Shoot(bullet, new Vector3(-3, -0.2f, 4), v); Run("wait 0.4"); }
        Assert.True(cover != null && cover.health == 1);
        Shoot(bullet, new Vector3(-3, -0.2f, 4), v);
        Run("wait 0.4");
        Assert.True(cover == null);
        // Aimed higher, the bullet hits the player for 5 of 100 health.
        Shoot(bullet, new Vector3(-3, 0.3f, 4), v);
        Run("wait 0.4");
        Assert.Equal(95, Game.health);
        Assert.Contains("audio: player plays bullet", Output);
        // At x 0 and low, the bullet meets the protector and leaves one protector effect.
        Shoot(bullet, new Vector3(0, -0.75f, 4), v);
        Run("wait 0.4");
        Assert.Equal(1, Count("protector effect(Clone)"));
        // A moving bullet fired far off target is gone by 1.3 s; a still one outlives that but is
        // gone by 4.1 s, so bullets also expire with time.
        Transform past = Shoot(bullet, new Vector3(10, 10, 4), v), still = Shoot(bullet, new Vector3(20, 20, 20), Vector3.zero);
        Run("wait 1.3");
        Assert.True(past == null && still != null);
        Run("wait 2.8");
        Assert.True(still == null);
    }

    [Fact]
    public void SniperLaserChargesFiresAndRearms()
    {
        Level(1);
        EnemyManager.spawnEnemyFlag = 0;
        Place(Manager.snipperEnemy, Manager.topEnmCoverPtArray[0].position);
        Run("wait 2.9");
        // The sniper fires only after about three seconds, shown by the sniper_shot sound.
        Assert.DoesNotContain("sniper_shot", Output);
        LineRenderer line = Live<LineRenderer>().Single();
        Frames(60, () => Output.Contains("sniper_shot"));
        Assert.Equal("laser_blue", line.material.name);
        // A sniper shot costs a third of the 100 health (66.67 left) unless a cover takes it,
        // leaving one cover.
        Assert.True(Game.health == 100 - 100 / 3f || Live<PlayerCoverPointHealth>().Count() == 1);
        Run("wait 0.55");
        Assert.False(line.enabled);
        // After firing, the laser stays off for more than eight seconds, then comes back red as
        // the sniper rearms.
        Run("wait 7.5");
        Assert.False(line.enabled);
        Frames(7, () => line.enabled);
        Assert.True(line.enabled);
        Assert.Equal("laser_red", line.material.name);
    }

    [Fact]
    public void DeathDropsTheRagdollShowsLossAndStopsSpawning()
    {
        Level(3);
        Run("wait 2");
        // Full health as damage kills the player at once.
        Game.ReduceHealth(Game.fullHealth);
        Run("wait 0.1");
        Assert.Equal(PlayerStatus.deActived, GamePlay.playerStatus);
        Assert.True(Live<PlayerRagdoll>().Single().target.rigidbody.velocity.z < 0);
        Assert.True(Shown("gameLooseMenu"));
        int enemies = Live<Enemy>().Count();
        // 910,590 is the pause button, yet after death it leaves timeScale at 1, and ten seconds
        // pass with no new enemy.
        Run("click 910 590", "wait 10");
        Assert.Equal(enemies, Live<Enemy>().Count());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseResumeAndRestart()
    {
        Level(1);
        // The pause button sets timeScale to 0 and swaps the game interface for the pause menu;
        // 480,380 resumes.
        Run("click 910 590", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pauseMenu") && !Shown("gameplayInterface"));
        Run("click 480 380", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("gameplayInterface"));
        // 480,280 restarts: the doors close, then the level is back on its instruction screen with
        // the player at noStatus.
        Run("click 480 280", "wait 0.4");
        Assert.True(Shown("top door") && Shown("bottom door"));
        Run("wait 0.2");
        Assert.Equal(PlayerStatus.noStatus, GamePlay.playerStatus);
        Assert.True(Shown("InstructionScreen"));
    }

    [Fact]
    public void EffectsFlickerFloatFaceAndCast()
    {
        Level(1);
        EnemyManager.spawnEnemyFlag = 0;
        GUIText label = Live<Label>().Single().guiText;
        float y = label.pixelOffset.y, alpha = label.color.a;
        Run("touch began 860 100", "wait 0.5");
        // While firing, the label floats up and fades; it is gone within three seconds.
        Assert.True(label.pixelOffset.y > y && label.color.a < alpha);
        Vector3 flash = Game.muzzleFlash.localScale;
        Run("wait 0.02");
        // The muzzle flash shows and changes scale from frame to frame while firing, and hides
        // once the touch ends.
        Assert.True(Game.muzzleFlash.gameObject.activeInHierarchy && Game.muzzleFlash.localScale.y != flash.y);
        Run("touch ended 860 100", "wait 0.02");
        Assert.False(Game.muzzleFlash.gameObject.activeInHierarchy);
        Run("wait 2.5");
        Assert.Empty(Live<Label>());

        Place(Manager.snipperEnemy, Manager.topEnmCoverPtArray[0].position);
        Run("wait 0.1");
        Transform round = Live<LookToCamera>().Single().transform;
        // A dot product above 0.999 means the sniper's round faces the camera almost exactly.
        Assert.True(Vector3.Dot(round.forward, (Camera.main.transform.position - round.position).normalized) > 0.999f);
        Transform cam = Camera.main.transform;
        Object.Instantiate(Manager.botsPrefabArray[0], cam.position + cam.forward * 10, Quaternion.identity);
        Run("wait 0.05");
        // A bot put ten units straight ahead of the camera is what the camera's per-frame raycast
        // reports.
        Assert.Equal("bot(Clone)", cam.GetComponent<PerFrameRaycast>().GetHitInfo().collider.name);
    }
}
