/*
 * Tests the game's scripts by putting them on bare objects in an empty scene, stepping
 * Engine.Frame by hand and asserting on positions, scales, radii and the active scene's name. The
 * constructor points the scene builder at Program.Build and loads "test", a name Build does not
 * handle, so each test starts with no objects. Add then creates one object at a chosen x holding
 * the component under test. Engine's clock, pending invokes and set of started scripts are static,
 * so they carry over from one test to the next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests run one at a time: the engine's state is static.
public class GameTests
{
    static Scene Scene => SceneManager.GetActiveScene();

    public GameTests()
    {
        SceneManager.buildScene = Program.Build;
        // Loading clears the objects left by the previous test.
        SceneManager.LoadScene("test");
    }

    static T Add<T>(float x) where T : Component, new()
    {
        GameObject obj = new GameObject();
        obj.transform.position = new Vector3(x, 0, 0);
        return obj.AddComponent<T>();
    }

    [Fact]
    public void BubbleGrowsWithSpaceUpToMaxAndShrinksToMin()
    {
        CircleCollider2D circle = Add<CircleCollider2D>(0);
        circle.gameObject.AddComponent<BubbleSpace>();
        Engine.Frame(0.25f, KeyCode.Space);
        // The frame lasted 0.25 s with Space held.
        Assert.Equal(1.5f, circle.transform.localScale.y);
        Engine.Frame(1, KeyCode.Space);
        // At the largest size the radius is half the x scale, 3 against 1.5, and the same holds at
        // the smallest, 0.5 against 0.25.
        Assert.Equal((3f, 1.5f), (circle.transform.localScale.x, circle.radius));
        Engine.Frame(3);
        Assert.Equal((0.5f, 0.25f), (circle.transform.localScale.x, circle.radius));
    }

    [Fact]
    public void DMovesRightAndQWinsMovingLeftFlipped()
    {
        Transform player = Add<HorizontalMovement>(0).transform;
        // A scale of 2 lets the test check that a flip only changes the sign of x, giving -2
        // rather than -1.
        player.localScale = new Vector3(2, 2, 1);
        Engine.Frame(0.1f, KeyCode.D);
        // 0.5 after 0.1 s means 5 units per second.
        Assert.Equal((0.5f, 2f), (player.position.x, player.localScale.x));
        Engine.Frame(0.1f, KeyCode.Q, KeyCode.D);
        // The keyless frame checks that nothing moves with no key held, so the final 0 comes from
        // the Q+D frame moving left by 0.5.
        Engine.Frame(0.1f);
        Assert.Equal((0f, -2f), (player.position.x, player.localScale.x));
    }

    [Fact]
    public void SpaceLoadsTheGameOnlyFromStart()
    {
        SceneManager.LoadScene("start");
        Engine.Frame(0.1f, KeyCode.Space);
        Assert.Equal("game", Scene.name);
        SceneManager.LoadScene("menu");
        Add<LoadScene>(0).sceneName = "game";
        // The empty frame runs first, so the Space press on the next frame is a new press.
        Engine.Frame(0.1f);
        Engine.Frame(0.1f, KeyCode.Space);
        Assert.Equal("menu", Scene.name);
    }

    [Fact]
    public void TouchingThePlayerLoadsTheScene()
    {
        Add<CircleCollider2D>(0).gameObject.tag = "Player";
        // The enemy at 3 overlaps this collider, 0.5 apart against radii summing to 1, and that
        // contact must not change the scene.
        Add<CircleCollider2D>(3.5f);
        LoadSceneOnCollision enemy = Add<LoadSceneOnCollision>(3);
        enemy.sceneName = "end";
        enemy.gameObject.AddComponent<CircleCollider2D>();
        Engine.Frame(0.1f);
        Assert.Equal("test", Scene.name);
        // Now it is 0.5 from the player at 0, under the summed radii of 1.
        enemy.transform.position = new Vector3(0.5f, 0, 0);
        Engine.Frame(0.1f);
        Assert.Equal("end", Scene.name);
    }

    [Fact]
    public void ChaserMovesToItsTargetFacingItAndDiesOnContact()
    {
        CircleCollider2D target = Add<CircleCollider2D>(-4);
        SpriteRenderer chaser = Add<SpriteRenderer>(0);
        chaser.gameObject.AddComponent<MoveAndFlipTowardsTarget>().target = target.transform;
        // An object with no target must stay at 20.
        Transform idle = Add<MoveAndFlipTowardsTarget>(20).transform;
        Engine.Frame(0.1f);
        Assert.Equal((-0.5f, true, 20f), (chaser.transform.position.x, chaser.flipX, idle.position.x));
        target.transform.position = new Vector3(4, 0, 0);
        Engine.Frame(0.1f);
        Assert.Equal((0f, false), (chaser.transform.position.x, chaser.flipX));
        chaser.gameObject.AddComponent<CircleCollider2D>();
        // The chaser is at 0 and the target at 1, so no touch before Update; after a 0.5 step the
        // gap is 0.5, under 1, and collisions are checked after Update.
        target.transform.position = new Vector3(1, 0, 0);
        Engine.Frame(0.1f);
        Assert.DoesNotContain(chaser.gameObject, Scene.objects);
    }

    [Fact]
    public void SpawnerPlacesOnePrefabPerDelayAroundItselfUpToMax()
    {
        GameObject prefab = new GameObject();
        // The prefab is kept out of the scene so it is neither counted nor run.
        Scene.objects.Remove(prefab);
        PrefabSpawner spawner = Add<PrefabSpawner>(10);
        spawner.prefabToSpawn = prefab;
        spawner.maxObjects = 3;
        foreach (int count in new[] { 1, 1, 2, 2, 3, 3, 3, 3 })
        {
            Engine.Frame(0.5f);
            // Minus one for the spawner; the counts rise by one every two 0.5 s frames, the first
            // on the first frame, and stop at maxObjects.
            Assert.Equal(count, Scene.objects.Count - 1);
        }
        Assert.All(Scene.objects, o => Assert.True((o.transform.position - spawner.transform.position).magnitude <= 5));
    }
}
