/*
 * Handles input and spawning each frame. PageDown toggles automatic camera movement, and a left
 * click places a bubble at the clicked point. A coin is spawned ahead of the camera each time the
 * camera has advanced far enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    public Inventory inventory;
    public GameObject bubble;
    public Camera mainCamera;
    public Canvas canvas;
    public GameObject coin;
    private float lastcoin;
    private float coindistance;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = Camera.main;
        // This is far below any likely camera x, so a coin spawns on the first frame.
        lastcoin = -1000.0f;

        coindistance = mainCamera.aspect * mainCamera.orthographicSize * .67f;
    }

    // Update is called once per frame
    void Update()
    {

        //Automation Key
        if (Input.GetKeyDown(KeyCode.PageDown))
		{
            CameraMovement.switchAutomatic();
        }

        if (Input.GetMouseButtonDown(0))
        {
            GameObject bubbleInstance = Instantiate<GameObject>(this.bubble);
            Vector3 mousePos = Input.mousePosition;

            float x = mousePos.x;
            float y = mousePos.y;

            RectTransform rt = canvas.GetComponent<RectTransform>();
            float width = rt.rect.width;
            float height = rt.rect.height;

            float cameraX = mainCamera.transform.position.x;
            float mainAspectRatio = mainCamera.aspect;
            float mainOrtho = mainCamera.orthographicSize;

            Vector3 pos;
            // The canvas size stands in for the screen size. With width 800, a click at x 600,
            // aspect 2 and ortho 5, this gives 15 − 10 = 5, plus cameraX.
            pos.x = (x / width * mainAspectRatio * 2 * mainOrtho) - (mainAspectRatio * mainOrtho) + cameraX;
            // Camera y is not added, so clicks map onto the band from −ortho to +ortho around
            // world y 0.
            pos.y = 2 * mainOrtho * (y / height) - mainOrtho;
            pos.z = -0.1f;
            bubbleInstance.transform.position = pos;
            bubbleInstance.SetActive(true);
            Debug.Log(Input.mousePosition);
        }

        // coindistance is 0.67 of half the view width. With aspect 2 and ortho 5, a coin spawns
        // every 6.7 units, placed 6.7 ahead of the camera.
        if (mainCamera.transform.position.x - lastcoin > coindistance)
        {
            GameObject coinInstance = Instantiate<GameObject>(this.coin);
            
            Vector3 pos;
            pos.x = mainCamera.transform.position.x + coindistance;
            pos.y = 0;
            pos.z = -0.1f;
            coinInstance.transform.position = pos;
            coinInstance.SetActive(true);
            lastcoin = mainCamera.transform.position.x;
        }

    }
}
