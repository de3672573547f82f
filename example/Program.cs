// The start: does the host's part. It builds the scene that Unity would load and plays typed
// input as frames of the stand-in engine in stubs/.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one fresh scene in the constructor and then advances it only when Press, Wait or Main
/// calls Engine.Frame, so nothing moves between calls.
/// </summary>
public class Scene
{
    public Camera camera;
    public GameObject background, diver, bubble, coin;
    public AudioSource swimSound, coinSound;
    public Inventory inventory;

    public Scene()
    {
        // Clears every object, coroutine and input left by an earlier Scene, so each new Scene
        // starts at frame 0 with only what is built below; the tests rely on this because each
        // builds its own Scene.
        Engine.Reset();
        // Reset does not touch this static flag, so it is set here or a previous Scene's automatic
        // mode would carry over.
        CameraMovement.isAutomatic = false;
        // An 800 by 600 screen gives the camera an aspect of 4/3, so with orthographicSize 5 the
        // view is 10 high and about 13.33 wide.
        Screen.width = 800;
        Screen.height = 600;

        background = new GameObject("Background");
        background.transform.position = new Vector3(0, 0, 1);
        background.AddComponent<SpriteRenderer>().size = new Vector3(4, 10);
        diver = new GameObject("Diver");
        diver.transform.position = new Vector3(-3, 0, 0);
        diver.AddComponent<Animator>();
        // Against the coin's 0.5 box, the stub's overlap test needs the centres closer than 0.75
        // on both x and y.
        diver.AddComponent<Collider2D>().size = new Vector3(1, 1);
        swimSound = new GameObject("SwimSound").AddComponent<AudioSource>();
        coinSound = new GameObject("CoinSound").AddComponent<AudioSource>();

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.transform.position = new Vector3(0, 0, -10);
        camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = 5;
        cameraObject.AddComponent<BackgroundScrolling>().BackgroundElements = new[] { background };
        CameraMovement movement = cameraObject.AddComponent<CameraMovement>();
        movement.swimSound = swimSound;
        movement.diver = diver;
        // These four numbers match the MotionSteps(2, 0.3f, 30) that GameTests uses to predict the
        // camera's steps.
        movement.travel_dist = 2;
        movement.smoothing = 0.3f;
        movement.num_steps = 30;
        movement.automaticWaitTime = 0.5f;

        GameObject inventoryObject = new GameObject("Inventory");
        inventory = inventoryObject.AddComponent<Inventory>();
        inventory.itemCountLabel = new GameObject("Label").AddComponent<Text>();
        inventory.itemCountLabel.text = "Coins";
        GameObject canvasObject = new GameObject("Canvas");
        // In the stub, adding any kind of Transform replaces the object's plain one, so the
        // canvas's transform becomes this RectTransform.
        canvasObject.AddComponent<RectTransform>().rect = new Rect { width = 800, height = 600 };

        bubble = new GameObject("Bubble");
        // Inactive objects are skipped by Engine.Live, so this template's script never gets Start
        // or Update; only its copies act, and the template stays at y 0.
        bubble.SetActive(false);
        BubbleMovement bubbleMovement = bubble.AddComponent<BubbleMovement>();
        bubbleMovement.speed = 0.05f;
        bubbleMovement.wiggle = 0.02f;
        bubbleMovement.mainCamera = camera;
        coin = new GameObject("Coin");
        coin.SetActive(false);
        coin.AddComponent<Collider2D>().size = new Vector3(0.5f, 0.5f);
        CoinBehavior coinBehavior = coin.AddComponent<CoinBehavior>();
        coinBehavior.diver = diver;
        // The coin is given the inventory's GameObject, not the Inventory component.
        coinBehavior.inventory = inventoryObject;
        coinBehavior.mainCamera = camera;
        coinBehavior.coinSound = coinSound;

        InputController controller = new GameObject("Controller").AddComponent<InputController>();
        controller.inventory = inventory;
        controller.bubble = bubble;
        controller.coin = coin;
        controller.canvas = canvasObject.AddComponent<Canvas>();
    }

    public void Press(KeyCode key)
    {
        // The key counts for one frame only, because Engine.Frame ends by clearing the input.
        Input.Press(key);
        Engine.Frame();
    }

    public void Wait(float seconds)
    {
        // Turns seconds into frames at 60 per second, e.g. 2.1 s gives 126 frames; zero or
        // negative seconds run no frame.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    /// <summary>
    /// The background's own Transform comes first, because Collect adds an object's components
    /// before its children, so Skip(1) leaves the x of each active tile in sibling order.
    /// </summary>
    public float[] Tiles() => background.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position.x).ToArray();

    public string Status()
    {
        // This needs at least one active tile, since Min and Max throw InvalidOperationException
        // on an empty array.
        float[] tiles = Tiles();
        return $"t={Engine.time:F2} camera={camera.transform.position.x:F2} diver={diver.transform.position.x:F2}"
            + $" label={inventory.itemCountLabel.text} bubbles={Engine.Live<BubbleMovement>().Count}"
            + $" coins={Engine.Live<CoinBehavior>().Count} auto={(CameraMovement.isAutomatic ? "on" : "off")}"
            + $" tiles={tiles.Min():F2}..{tiles.Max():F2}";
    }
}

static class Program
{
    static void Main()
    {
        Scene scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Extra spaces give no empty words; a blank line gives no words at all, so
            // FirstOrDefault is null and the help text is shown.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "pageup":
                    scene.Press(KeyCode.PageUp);
                    break;
                case "pagedown":
                    scene.Press(KeyCode.PageDown);
                    break;
                // The when guards send a click or wait with the wrong number of words to the help
                // text; float.Parse throws FormatException on a word that is not a number.
                case "click" when words.Length == 3:
                    // Coordinates are screen pixels, and the click, like a key, counts only during
                    // the one frame run next.
                    Input.Click(new Vector3(float.Parse(words[1]), float.Parse(words[2])));
                    Engine.Frame();
                    break;
                case "wait" when words.Length == 2:
                    scene.Wait(float.Parse(words[1]));
                    break;
                default:
                    Console.WriteLine("commands: pageup, pagedown, click X Y, wait SECONDS");
                    // continue skips the status line, so it is printed only after a command that
                    // ran frames.
                    continue;
            }
            Console.WriteLine(scene.Status());
        }
    }
}
