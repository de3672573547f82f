/*
 * Tiles each background sprite across the camera view and recycles the tiles as the camera moves.
 * Start builds a row of child clones for each element and removes the element's own renderer.
 * LateUpdate runs after the camera has moved and shifts the end clone to the other side whenever
 * the view edge passes the row's edge.
 */
using UnityEngine;

public class BackgroundScrolling : MonoBehaviour
{

	public GameObject[] BackgroundElements;
	private Camera PlayerCamera;
	private Vector2 Boundaries;
	public float Compress;

	// Use this for initialization
	void Start () {

		PlayerCamera = gameObject.GetComponent<Camera>();
		Boundaries = PlayerCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, transform.position.z));

		foreach(GameObject element in BackgroundElements){

			LoadBackgroundObjects(element);

		}
	}
	
	// Update is called once per frame
	void Update () { 
	}

	void LateUpdate()
	{

		foreach(GameObject element in BackgroundElements){
			RepositionElement(element);
		}

	}

	void LoadBackgroundObjects(GameObject element)
	{

		float Width = element.GetComponent<SpriteRenderer>().bounds.size.x - Compress;
		// Width is the spacing between clones, with the tiles overlapping by Compress. With
		// Boundaries.x at 10 and Width at 4, cloneCount is 5, and the loop places 6 clones at x 0,
		// 4, … 20.
		int cloneCount = (int)Mathf.Ceil((Boundaries.x * 2) / Width);

		// The loop copies this detached copy rather than element, so each new clone does not also
		// copy the clones already parented to element.
		GameObject sampleClone = Instantiate(element);
	
		for (int i = 0; i <= cloneCount; i++)
		{
			
			GameObject cloneElement = Instantiate(sampleClone);
			cloneElement.transform.SetParent(element.transform);
			cloneElement.transform.position = new Vector3(Width * i, element.transform.position.y, element.transform.position.z);

		}

		Destroy(sampleClone);
		Destroy(element.GetComponent<SpriteRenderer>());
	
	}

	void RepositionElement(GameObject element)
	{

		// Index 0 is element itself, and the children follow in hierarchy order. The sibling moves
		// below keep that order running left to right.
		Transform[] cloneElements = element.GetComponentsInChildren<Transform>();

		if (cloneElements.Length > 1)
		{

			GameObject firstOfElement = cloneElements[1].gameObject;
			GameObject lastElement = cloneElements[cloneElements.Length-1].gameObject;

			float halfOfWidth = lastElement.GetComponent<SpriteRenderer>().bounds.extents.x - Compress / 2;

			// Twice halfOfWidth equals the clone spacing, so the moved clone lands exactly one
			// tile beyond the other end of the row.
			if (transform.position.x + Boundaries.x > lastElement.transform.position.x + halfOfWidth)
			{

				firstOfElement.transform.SetAsLastSibling();
				firstOfElement.transform.position = new Vector3(lastElement.transform.position.x + (halfOfWidth*2), lastElement.transform.position.y, lastElement.transform.position.z);

			}
			else if (transform.position.x - Boundaries.x < firstOfElement.transform.position.x - halfOfWidth)
			{

				lastElement.transform.SetAsFirstSibling();
				lastElement.transform.position = new Vector3(firstOfElement.transform.position.x - (halfOfWidth*2), firstOfElement.transform.position.y, firstOfElement.transform.position.z);

			}
		}
	}
}
