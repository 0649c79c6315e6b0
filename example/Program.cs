// The engine's part: builds the scenes, plays a frame of 0.1 s per line of input, prints the result.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static GameObject player;
    static CircleCollider2D bubble;

    public static void Main()
    {
        SceneManager.buildScene = Build;
        Build("start");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Engine.Frame(0.1f, Array.ConvertAll(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), Enum.Parse<KeyCode>));
            Scene scene = SceneManager.GetActiveScene();
            // "game" holds the player, bubble, spawner and enemies.
            Console.WriteLine(scene.name != "game" ? scene.name : $"game: player x {player.transform.position.x:0.00} {(player.transform.localScale.x < 0 ? "left" : "right")}, bubble {bubble.transform.localScale.x:0.00} radius {bubble.radius:0.00}, enemies {scene.objects.Count - 3}");
        }
    }

    // "end" is left empty: the game is over.
    public static void Build(string sceneName)
    {
        if (sceneName == "start")
        {
            new GameObject().AddComponent<LoadScene>().sceneName = "game";
        }
        else if (sceneName == "game")
        {
            player = new GameObject { tag = "Player" };
            player.AddComponent<HorizontalMovement>();
            player.AddComponent<CircleCollider2D>();
            bubble = new GameObject().AddComponent<CircleCollider2D>();
            bubble.transform.position = new Vector3(-3, 0, 0);
            bubble.gameObject.AddComponent<BubbleSpace>();
            GameObject enemy = new GameObject();
            enemy.AddComponent<MoveAndFlipTowardsTarget>().target = player.transform;
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<CircleCollider2D>();
            enemy.AddComponent<LoadSceneOnCollision>().sceneName = "end";
            SceneManager.GetActiveScene().objects.Remove(enemy); // a prefab, kept out of the scene
            GameObject spawner = new GameObject();
            spawner.transform.position = new Vector3(-8, 0, 0);
            spawner.AddComponent<PrefabSpawner>().prefabToSpawn = enemy;
        }
    }
}
