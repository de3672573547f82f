using System;
using UnityEngine;

public class BubbleMovement : MonoBehaviour
{

    public float speed;
    public float wiggle;
    public Camera mainCamera;
    static System.Random rand = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = this.transform.position;
        pos.y += this.speed;
        // Integer division: Next(-500, 500)/500 is -1 for -500 and 0 otherwise, so the sideways
        // step is either -wiggle or zero.
        pos.x += this.wiggle * rand.Next(-500, 500)/500;
        this.transform.position = pos;

        float height = mainCamera.orthographicSize;
        // Compares against orthographicSize alone, which is the top edge only while the camera
        // sits at y = 0.
        if (pos.y > height + speed)
        {
            Destroy(this.gameObject);
        }
    }
}
