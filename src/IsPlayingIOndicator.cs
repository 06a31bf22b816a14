/*
 * Lets you compare two ways of running heavy CPU work while a particle system plays. Pressing A
 * starts the particles and spreads 100 work passes over 100 frames. Pressing D starts them and
 * runs all 100 passes inside the current frame. Each frame, IndicatorObj is shown only while the
 * particle system is playing.
 */
using System;
using UniRx;
using UnityEngine;

public class IsPlayingIOndicator : MonoBehaviour
{
    public ParticleSystem ParticleSystemForIndication;
    public GameObject IndicatorObj;
    public bool IsPlaying;
    /// <summary>
    /// With the default 1000, each HardWork call runs 1000 × 1000 = 1,000,000 sine evaluations.
    /// </summary>
    public int Param = 1000;

    async void Update()
    {
        bool key = false;
        if (Input.GetKeyDown(KeyCode.A))
        {
            key = true;
            ParticleSystemForIndication.Play();
            Async(Param); 
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            key = true;
            ParticleSystemForIndication.Play();
            NoAsync(Param);
        }

        if (key)
        {
            Debug.LogError("key == true");
        }

        // This runs at the end of every Update, so the indicator follows the particle state one
        // frame at a time.
        IndicatorObj.SetActive(ParticleSystemForIndication.isPlaying);


    }

    async void Async(int circles)
    {
        Debug.LogError($"Do {circles} circles...");
        for (int i = 0; i < 100; i++)
        {
            HardWork(circles);
            // Waiting here until the next frame puts each of the 100 passes in its own frame.
            await Observable.NextFrame();
        }

        Debug.LogError("Done!");
    }

    private void NoAsync(int circles)
    {
        Debug.LogError($"Do {circles} circles...");
        for (int i = 0; i < 100; i++)
        {
            HardWork(circles);
        }

        Debug.LogError("Done!");
    }


    double HardWork(int circles)
    {
        double x = UnityEngine.Random.Range(-12.5f, 12.5f);
        for (int i = 0; i < circles; i++)
        {
            for (int j = 0; j < circles; j++)
            {
                x = Math.Sin(x * Time.deltaTime + Time.deltaTime);
            }
        }

        return x;
    }
}
