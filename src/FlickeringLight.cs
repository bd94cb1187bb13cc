/*
 * Toggles the Light2D on this object on and off for as long as it runs, waiting a random time
 * between minWaiTime and maxWaiTime before each switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class FlickeringLight : MonoBehaviour
{
    private Light2D PointLightFlickering;

    public float minWaiTime;
    public float maxWaiTime; 

    void Start()
    {
        PointLightFlickering = GetComponent<Light2D>();
        StartCoroutine(Flashing());
    }

    IEnumerator Flashing()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(minWaiTime, maxWaiTime));
            // Each flip draws a new wait, so the on and off spells vary independently.
            PointLightFlickering.enabled = !PointLightFlickering.enabled;
        }
    }
}
