/*
 * Moves the camera and the diver forward together in eased steps, one step per frame. A move runs
 * on PageUp, or repeats with a pause while the static automatic flag is on. movementHandler loops
 * forever and waits for each move to finish before it polls again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public AudioSource swimSound;
    public static bool isAutomatic;
    public float automaticWaitTime; 

    private bool isMoving;
    private MotionSteps steps;

    public GameObject diver;
    public float travel_dist;
    public float smoothing;
    public int num_steps;

    private Animator anim;

    void Start()
    {
        anim = diver.GetComponent<Animator>();
        
        isMoving = false;
        // The step sizes are computed once here, so changing travel_dist, smoothing or num_steps
        // later has no effect.
        steps = new MotionSteps(travel_dist, smoothing, num_steps);

        StartCoroutine(movementHandler());
    }

    private IEnumerator movementHandler()
    {
        while(true)
        {
            if(isAutomatic)
            {
                yield return StartCoroutine(moveAutomatic());
            }
            else
            {    
                if (Input.GetKeyDown(KeyCode.PageUp) && !isMoving)
                { 
                    yield return StartCoroutine(moveOnce());
                }
                else
                    yield return null;
            }
        }
    }

    private IEnumerator moveOnce()
    {
        anim.SetTrigger("Swimming"); 
        swimSound.Play();

        isMoving = true;
        
        for (int i = 0; i < steps.getLength(); i++) 
        {
            transform.position += steps.getStepAt(i);
            // Applying the same step to the diver keeps it at a fixed place on screen.
            diver.transform.position += steps.getStepAt(i);
            yield return null;
        }
        
        isMoving = false;
    }

    private IEnumerator moveAutomatic()
    {   
        yield return StartCoroutine(moveOnce());
        yield return new WaitForSeconds(automaticWaitTime);
    }

    /// <summary>
    /// This is static so other scripts can toggle it. The change takes effect on the next pass of
    /// movementHandler's loop.
    /// </summary>
    public static void switchAutomatic()
    {
        isAutomatic = !isAutomatic;
    }
}
