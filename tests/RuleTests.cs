/*
 * Checks the bounds and guards under the gameplay. Oxygen is held between 0 and the maximum, and
 * only contacts from Player count. Boxes wait for an exit plus a delay. The spawner and
 * PlayerMovement report a missing setup to the console, which SceneTest.Log captures.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the gameplay rests on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void OxygenStaysWithinZeroAndTheMaximum()
    {
        Load("mainScene");
        PlayerOxygen oxygen = Oxygen();
        oxygen.currentOxygen = 98;
        Touch("Bell");
        // 98 plus the refill of 8 would be 106, held at 100.
        Assert.Equal(100, oxygen.currentOxygen);

        Leave("Bell");
        oxygen.currentOxygen = 10;
        Touch("EvilBox");
        // 10 less the evil box's 15 stops at 0.
        Assert.Equal(0, oxygen.currentOxygen);

        oxygen.currentOxygen = 10;
        Touch("Hazard");
        // The hazard's 20 also stops at 0, and reaching 0 this way still ends the game.
        Assert.Equal(0, oxygen.currentOxygen);
        Assert.Equal("GameOver", Engine.SceneName);
    }

    [Fact]
    public void ContactsOfAnythingButThePlayerChangeNothing()
    {
        Load("mainScene");
        foreach (string name in new[] { "Scrap", "Hazard", "GoodBox", "EvilBox" })
        {
            // Each contact comes from Enemy instead of Player.
            Touch(name, "Enemy");
        }
        Assert.Equal(0, GameManager.Scrap);
        Assert.Equal(100, Oxygen().currentOxygen);
        Assert.NotNull(Find("Scrap"));
        Assert.False(Get<Animator>("GoodBox").GetBool("playerEnter"));

        // A player touch afterwards still pays out, so the ignored contacts left the box ready.
        Touch("GoodBox");
        Assert.Equal(5, GameManager.Scrap);
    }

    [Fact]
    public void BoxGivesNothingAgainUntilThePlayerHasLeftAndTheWaitHasPassed()
    {
        Load("mainScene");
        Touch("GoodBox");
        // A second touch without leaving gives nothing, for either box.
        Touch("GoodBox");
        Assert.Equal(5, GameManager.Scrap);
        Touch("EvilBox");
        Touch("EvilBox");
        Assert.Equal(85, Oxygen().currentOxygen);

        Leave("GoodBox");
        // Five seconds after leaving are not enough; 10.1 in all are.
        Wait(5);
        Touch("GoodBox");
        Assert.Equal(5, GameManager.Scrap);

        Wait(5.1f);
        Touch("GoodBox");
        Assert.Equal(10, GameManager.Scrap);
    }

    [Fact]
    public void SpawnerWarnsWhenNothingIsSetUpAndFallsBackToAnAreaWithoutCollider()
    {
        Load("mainScene");
        // A spawner with no objects or areas only warns.
        SpawnManager empty = new GameObject("EmptySpawner").AddComponent<SpawnManager>();
        empty.oggettiDaSpawnare = new GameObject[0];
        empty.areeSpawn = new Transform[0];
        SpawnManager bare = new GameObject("BareSpawner").AddComponent<SpawnManager>();
        // An area without a collider logs an error, yet the copy still appears at the area's own
        // position.
        bare.oggettiDaSpawnare = new[] { new GameObject("Thing") };
        bare.areeSpawn = new[] { new GameObject("BareArea").transform };
        bare.areeSpawn[0].position = new Vector3(7, 7, 7);

        string log = Log(() => Wait(0.1f));
        Assert.Contains("Warning: Nessuna area o oggetto configurato per lo spawn!", log);
        Assert.Contains("Error: L'area di spawn non ha un Collider!", log);
        Assert.Equal(new Vector3(7, 7, 7), Find("Thing(Clone)").transform.position);
    }

    [Fact]
    public void PlayerWithoutCameraIsReported()
    {
        Load("mainScene");
        // A PlayerMovement with no camera set reports it on its first frame.
        new GameObject("BarePlayer").AddComponent<PlayerMovement>();
        Assert.Contains("Error: Player camera reference is missing!", Log(Engine.Frame));
    }
}
