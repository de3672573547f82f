/*
 * Precomputes per-frame x displacements that follow a bell curve, the slope of a logistic, so
 * motion eases in and out.
 */
using UnityEngine;

public class MotionSteps
{
    private Vector3[] stepArray;
    private float travel_dist;
    private float smoothing;

    public MotionSteps(float travel_dist, float smoothing, int num_steps)
    {
        stepArray = new Vector3[num_steps];
        this.travel_dist = travel_dist;
        this.smoothing = smoothing;

        for (int i = 0; i < num_steps; i++)
        {
            float exp = Mathf.Exp(-smoothing * (i - num_steps/2));
            // The peak step, at i = num_steps/2, is smoothing × travel_dist / 4. The steps add up
            // to about travel_dist when num_steps is large compared with 1/smoothing.
            stepArray[i] = new Vector3(smoothing * travel_dist * exp / Mathf.Pow(exp + 1, 2), 0);
        }
    }

    public Vector3 getStepAt(int i)
    {
        return stepArray[i];
    }

    public int getLength()
    {
        return stepArray.Length;
    }
}
