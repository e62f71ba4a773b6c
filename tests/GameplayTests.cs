/*
 * Each test loads the built scenes and drives them frame by frame through the SceneTest helpers.
 * It then checks what changed: the active scene, cursor state, the player's oxygen, the shared
 * scrap count, animator flags and the AudioManager's source list. Wait runs a whole number of
 * engine frames, so timings such as 2.1 or 10.1 seconds carry a margin to land just past a
 * threshold. Static state that these tests change is set back by SceneTest between tests.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test per part of the game, through the scenes that the example builds.
/// </summary>
public class GameplayTests : SceneTest
{
    [Fact]
    public void MainMenuFreesTheCursorStartsTheGameAndExits()
    {
        Load("mainScene");
        // Opening the menu frees the cursor and starts sound 0, which the start button must stop.
        Load("MainMenu");
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.True(Sound(0).isPlaying);

        // The start button stops the menu sound at once, but the scene switch shows only after one
        // more frame.
        Get<mainMenu>("mainMenu").start_button();
        Assert.False(Sound(0).isPlaying);
        Engine.Frame();
        Assert.Equal("mainScene", Engine.SceneName);

        Load("MainMenu");
        // The exit button only sets a quit request, which the engine records.
        Get<mainMenu>("mainMenu").exit_button();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void WalkingMovesWhereThePlayerFacesNoFasterOnDiagonalsAndFallsBack()
    {
        Load("mainScene");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Transform player = Find("Player").transform;
        // A quarter turn makes movement follow the player's facing rather than the world axes.
        player.rotation = Quaternion.Euler(0, 90, 0);
        Engine.SetAxis("Vertical", 1);
        Engine.SetAxis("Horizontal", 1);
        Wait(1);
        // Facing +x, forward and right make a diagonal of length speed (5) per second.
        Assert.Equal(3.54f, player.position.x, 1);
        // To the right of a player facing +x lies −z, hence the negative z, and sound 1 plays
        // while walking.
        Assert.Equal(-3.54f, player.position.z, 1);
        Assert.True(Sound(1).isPlaying);

        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 0);
        // With no input, a player dropped far below the floor is back at (0, 1, 0) after one
        // frame.
        player.position = new Vector3(4, -18, 4);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 1, 0), player.position);
    }

    [Fact]
    public void MouseTurnsThePlayerAndPitchesCameraAndLightToNinetyDegrees()
    {
        Load("mainScene");
        Engine.SetAxis("Mouse X", 1);
        Engine.SetAxis("Mouse Y", 1);
        Wait(0.5f);
        // Half a second of full mouse input turns the player 50 degrees and pitches the camera to
        // 310, that is −50.
        Assert.Equal(50, Find("Player").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(310, Find("Camera").transform.rotation.eulerAngles.x, 1);

        Wait(1);
        // One more second would reach −150, but the pitch stops at 270, or −90, for both the
        // camera and the light.
        Assert.Equal(270, Find("Camera").transform.rotation.eulerAngles.x, 1);
        Assert.Equal(270, Find("Light").transform.rotation.eulerAngles.x, 1);
    }

    [Fact]
    public void EscapePausesFreezesTheDrainsAndResumes()
    {
        Load("mainScene");
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseCanvas", false).activeSelf);
        Assert.False(Find("HUD", false).activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.True(Cursor.visible);
        // Three seconds with the time scale at 0 leave both oxygen and the bell bar at 100.
        Wait(3);
        Assert.Equal(100, Oxygen().currentOxygen);
        Assert.Equal(100, Get<Slider>("BellBar").value);

        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("HUD", false).activeSelf);
        Assert.False(Find("PauseCanvas", false).activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Pausing again and resuming through the button must give the same time scale and cursor
        // as the key.
        Press(KeyCode.Escape);
        Get<pausemenu>("PauseMenu").resume_button();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Cursor.visible);
        Get<pausemenu>("PauseMenu").quit_button();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OxygenDrainsOneASecondAndEndsTheGameAtZero()
    {
        Load("mainScene");
        Wait(5);
        // Five seconds take the tank from 100 to 95, one a second, and the OxygenBar slider
        // follows.
        Assert.Equal(95, Oxygen().currentOxygen);
        Assert.Equal(95, Get<Slider>("OxygenBar").value);

        // From 1, a little over a second of drain empties the tank and moves to GameOver.
        Oxygen().currentOxygen = 1;
        Wait(1.1f);
        Assert.Equal("GameOver", Engine.SceneName);
    }

    [Fact]
    public void HazardTakesTwentyOxygenWithTheHitSound()
    {
        Load("mainScene");
        Touch("Hazard");
        // 100 less the hazard's 20, shown on the bar with sound 2.
        Assert.Equal(80, Oxygen().currentOxygen);
        Assert.Equal(80, Get<Slider>("OxygenBar").value);
        Assert.True(Sound(2).isPlaying);
    }

    [Fact]
    public void SafeZoneRefillsEightASecondWhileInside()
    {
        Load("mainScene");
        Oxygen().currentOxygen = 50;
        Touch("Bell");
        // Entering refills 8 at once, from 50 to 58; the next second adds 8 more less 1 of drain,
        // giving 65.
        Assert.Equal(58, Oxygen().currentOxygen);
        Wait(1);
        Assert.Equal(65, Oxygen().currentOxygen);

        Leave("Bell");
        Wait(2);
        // Outside, only the drain runs: 65 less 2.
        Assert.Equal(63, Oxygen().currentOxygen);

        // Back inside before the last refill's wait ends: still one refill a second.
        Touch("Bell");
        Wait(0.5f);
        Leave("Bell");
        Touch("Bell");
        Wait(1);
        // 86 is 63 plus three refills of 8 less one of drain.
        Assert.Equal(86, Oxygen().currentOxygen);
    }

    [Fact]
    public void BellDrainsIsBoughtBackWithScrapInsideAndEndsTheGameAtZero()
    {
        Load("mainScene");
        // A tank that outlasts the bell, so only the bell can end the game.
        Oxygen().MaxOxygen = Oxygen().currentOxygen = 100000;
        // Twenty seconds take the bar from 100 to 95, a quarter point a second.
        Wait(20);
        Slider bar = Get<Slider>("BellBar");
        Assert.Equal(95, bar.value);

        // With three scrap, two are spent: the touch raises the bar to 99, and half a second later
        // it reaches 100 with one scrap left.
        GameManager.Scrap = 3;
        Touch("Bell");
        Assert.Equal(99, bar.value);
        Assert.True(Sound(3).isPlaying);
        Assert.True(Get<ParticleSystem>("Bell").isPlaying);
        Wait(0.5f);
        Assert.Equal(100, bar.value);
        Assert.Equal(1, GameManager.Scrap);

        Leave("Bell");
        // Leaving the bell stops its particles.
        Assert.False(Get<ParticleSystem>("Bell").isPlaying);
        // The wait leaves the bar just above zero, so the game ends only in the following second.
        Wait(399);
        Assert.Equal(0.5f, bar.value);
        Wait(1);
        Assert.Equal("GameOver", Engine.SceneName);
    }

    [Fact]
    public void ScrapPickupAddsOneAndGoes()
    {
        Load("mainScene");
        Touch("Scrap");
        Assert.Equal(1, GameManager.Scrap);
        Assert.Equal("1", Get<TextMeshProUGUI>("ScrapText").text);
        // Find matches only active objects, so null means the pickup is gone or inactive.
        Assert.Null(Find("Scrap"));
    }

    [Fact]
    public void SpawnerCopiesThePrefabIntoTheAreaEveryInterval()
    {
        Load("mainScene");
        // After 2.1 seconds exactly two copies exist, each inside the SpawnArea collider's bounds,
        // active and still carrying Collect.
        Wait(2.1f);
        GameObject[] spawned = Engine.Objects.Where(o => o.name == "Scrap(Clone)").ToArray();
        Assert.Equal(2, spawned.Length);
        Bounds area = Get<Collider>("SpawnArea").bounds;
        foreach (Vector3 p in spawned.Select(o => o.transform.position))
        {
            Assert.InRange(p.x, area.min.x, area.max.x);
            Assert.InRange(p.y, area.min.y, area.max.y);
            Assert.InRange(p.z, area.min.z, area.max.z);
        }
        Assert.True(spawned[0].activeSelf);
        Assert.NotNull(spawned[0].GetComponent<Collect>());
    }

    [Fact]
    public void GoodBoxGivesScrapOnceAndAgainAfterTheWait()
    {
        Load("mainScene");
        Animator anim = Get<Animator>("GoodBox");
        Touch("GoodBox");
        // The first touch gives 5 scrap and sets the enter flag.
        Assert.Equal(5, GameManager.Scrap);
        Assert.True(anim.GetBool("playerEnter"));

        Leave("GoodBox");
        // Just past 10 seconds after leaving, the exit flag is set, the enter flag is cleared, and
        // the box gives 5 more.
        Wait(10.1f);
        Assert.True(anim.GetBool("playerExit"));
        Assert.False(anim.GetBool("playerEnter"));
        Touch("GoodBox");
        Assert.Equal(10, GameManager.Scrap);
    }

    [Fact]
    public void EvilBoxTakesFifteenOxygenOnceAndAgainTenSecondsAfterLeaving()
    {
        Load("mainScene");
        Animator anim = Get<Animator>("EvilBox");
        Touch("EvilBox");
        Assert.Equal(85, Oxygen().currentOxygen);
        Assert.True(anim.GetBool("playerEnter"));

        Leave("EvilBox");
        Wait(10.1f);
        Assert.True(anim.GetBool("playerExit"));
        Touch("EvilBox");
        // The ten seconds of drain between the two touches come off too, hence 85 − 10 − 15.
        Assert.Equal(85 - 10 - 15, Oxygen().currentOxygen);
    }

    [Fact]
    public void EnemyWandersFifteenSecondsThenChasesWithItsSound()
    {
        Load("mainScene");
        Transform enemy = Find("Enemy").transform;
        Vector3 start = enemy.position;
        // Just before 15 seconds the enemy only wanders, within x ±50 and z ±30, and sound 4 stays
        // silent.
        Wait(14.9f);
        Assert.NotEqual(start, enemy.position);
        Assert.InRange(enemy.position.x, -50, 50);
        Assert.InRange(enemy.position.z, -30, 30);
        Assert.False(Sound(4).isPlaying);

        Wait(0.2f);
        Assert.True(Sound(4).isPlaying);
        Find("Player").transform.position = enemy.position + new Vector3(20, 0, 0);
        Wait(1);
        // From 20 units away, one second of chase closes 3.5 units, leaving 16.5.
        Assert.Equal(16.5f, Vector3.Distance(enemy.position, Find("Player").transform.position), 1);

        Touch("Enemy");
        // Contact with the player plays sound 5.
        Assert.True(Sound(5).isPlaying);
    }

    [Fact]
    public void SirenChasesWhileThePlayerIsInReachWithTheOtherModelAndScream()
    {
        Load("mainScene");
        Transform siren = Find("Siren").transform;
        // Contact unmutes sound 7, mutes sound 6 and swaps SirenModel for SirenFreakyModel.
        Touch("Siren");
        Assert.False(Sound(7).mute);
        Assert.True(Sound(6).mute);
        Assert.True(Find("SirenFreakyModel", false).activeSelf);
        Assert.False(Find("SirenModel", false).activeSelf);
        float distance = Vector3.Distance(siren.position, Find("Player").transform.position);
        Wait(1);
        // While the player is in reach, the siren closes 3.5 units a second.
        Assert.Equal(distance - 3.5f, Vector3.Distance(siren.position, Find("Player").transform.position), 1);

        // Leaving reverses both the sound and the model swap.
        Leave("Siren");
        Assert.True(Sound(7).mute);
        Assert.False(Sound(6).mute);
        Assert.True(Find("SirenModel", false).activeSelf);
        Assert.False(Find("SirenFreakyModel", false).activeSelf);
    }

    [Fact]
    public void StalkerFollowsThePlayerWithinItsRadiusWithItsSound()
    {
        Load("mainScene");
        Transform stalker = Find("Stalker").transform;
        Transform player = Find("Player").transform;
        // With the player far away, the stalker keeps roaming and sound 9 stays off.
        player.position = new Vector3(100, 1, 100);
        // A new point every 5 s: it still walks after the first would have been reached.
        Wait(10.1f);
        Vector3 walked = stalker.position;
        Wait(0.1f);
        Assert.NotEqual(walked, stalker.position);
        Assert.False(Sound(9).isPlaying);

        // Placed 8 units from the player, the stalker starts following on the next frame with
        // sound 9.
        stalker.position = player.position + new Vector3(8, 0, 0);
        Engine.Frame();
        Assert.True(Sound(9).isPlaying);
        Wait(1);
        // 51 frames of 3.5 units a second since the follow began.
        Assert.Equal(8 - 3.57f, Vector3.Distance(stalker.position, player.position), 2);
    }

    [Fact]
    public void CrabFacesThePlayerAndStandsUpOrCrouches()
    {
        Load("mainScene");
        Engine.Frame();
        // After one frame the crab's yaw is 315, turned toward the player.
        Assert.Equal(315, Find("Crab").transform.rotation.eulerAngles.y, 1);

        Animator anim = Get<Animator>("Crab");
        // Touch sets standUp and plays sound 10; leaving clears standUp and sets crouch.
        Touch("Crab");
        Assert.True(anim.GetBool("standUp"));
        Assert.True(Sound(10).isPlaying);
        Leave("Crab");
        Assert.True(anim.GetBool("crouch"));
        Assert.False(anim.GetBool("standUp"));
        // Within 0.6 seconds of leaving, the crouch flag is cleared again.
        Wait(0.6f);
        Assert.False(anim.GetBool("crouch"));
    }

    [Fact]
    public void GameOverFreesTheCursorRetriesAndQuits()
    {
        Load("mainScene");
        Load("GameOver");
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.True(Cursor.visible);

        // Retry stops sound 0 and reloads mainScene after one frame.
        Get<GameOverMenu>("GameOverMenu").retry_button();
        Assert.False(Sound(0).isPlaying);
        Engine.Frame();
        Assert.Equal("mainScene", Engine.SceneName);

        Load("GameOver");
        // Quit, like the other menus, only sets the engine's quit request.
        Get<GameOverMenu>("GameOverMenu").quit_button();
        Assert.True(Engine.QuitRequested);
    }
}
