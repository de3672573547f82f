/*
 * Removes a coin once it scrolls off the left of the view, or when the diver touches it, in which
 * case it adds to the inventory.
 */
using UnityEngine;

public class CoinBehavior : MonoBehaviour
{
    public GameObject diver;
    public GameObject inventory;
    public Camera mainCamera;
    public AudioSource coinSound;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // orthographicSize times aspect is half the view width. With values of 5 and 2, the coin
        // is destroyed once it is 11 units left of the camera centre.
        float hSize = -1.1f * mainCamera.orthographicSize * mainCamera.aspect;
        float x = mainCamera.transform.position.x;
        if (this.transform.position.x < hSize + x)
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.name == diver.name){
            Debug.Log("collision");
            inventory.GetComponent<Inventory>().addItem();
            coinSound.Play();
            Destroy(this.gameObject);
        }
    }
}
