/*
 * Shows frames per second in a UI Text, coloured by thresholds. Update counts frames, and Calc,
 * run every refreshInterval seconds, divides the count by the elapsed time and then resets it.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	private UnityEngine.UI.Text text;
	public float normalFPSThreshold = 30;
	public float lowFPSThreshold = 25;
	public float refreshInterval = 1;
	
	float lastCalcTime;
	int frameCount;

	void Start()
	{
	    text = GetComponent<UnityEngine.UI.Text>();
	    if (text == null)
	    {
	        Debug.LogError("No Text component to show FPS.");
	        gameObject.SetActive(false);
            return;
        }
	    // The first count is after one interval, so it never divides by no elapsed time.
	    InvokeRepeating("Calc", refreshInterval, refreshInterval);
	}

	void Update()
	{
		frameCount++;
        
	}

	void Calc()
	{
		float time = Time.time - lastCalcTime;
		// For example, 45 frames over 1.5 s gives 30. With the defaults that shows green, because
		// 30 is not below 30; a value below 25 shows red and anything else yellow.
		var fps = System.Math.Round(frameCount/time);
		text.text = string.Format("FPS: {0}", fps);
		if (fps < lowFPSThreshold)
		{
            text.color = Color.red;
		}
		else if (fps < normalFPSThreshold)
		{
		    text.color = Color.yellow;
		}
		else
		{
		    text.color = Color.green;
		}
		
		

		lastCalcTime = Time.time;
		frameCount = 0;
	}
}
