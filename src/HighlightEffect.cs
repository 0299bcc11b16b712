/*
 * Makes a renderer pulse brighter and back for up to five seconds. StartEffect shows the renderer
 * and enables the component. OnUpdate then adds a rising and falling counter to each channel of
 * UnhighlightedColor. StopEffect restores that color, disables the component and hides the
 * renderer again when IsPhantom is set.
 */
using UnityEngine;

/// <summary>
/// Change Color
/// </summary>
public class HighlightEffect : PausableUpdateMB
{
	/// <summary>
	/// Color of model (or object)
	/// </summary>
	public Color UnhighlightedColor;

	/// <summary>
	/// counter is the brightness offset on a 0 to 256 scale; timePassed is compared with maxTime.
	/// </summary>
	float counter, timePassed;
	private float maxTime = 5.0f;
	float direction = 1.0f;

	private bool isPhantom;
	public bool IsPhantom
	{
		get
		{
			return isPhantom;
		}
		set
		{
			if (isPhantom != value)
			{
				isPhantom = value;

				// Phantom objects stay hidden; turning phantom off shows the renderer again.
				if(renderer.enabled != !isPhantom)
				{
					renderer.enabled = !isPhantom;
				}
			}
		}
	}
	
	/// <summary>
	/// stops the breeding effect
	/// </summary>
	public void StopEffect()
	{
		renderer.material.color = UnhighlightedColor;
		
		enabled = false;
		
		timePassed = 0f;
		
		counter = 0.0f;
        direction = 1f;

        if (IsPhantom == true && renderer.enabled == true)
        {
            renderer.enabled = false;
        }
	}
	
	public void StartEffect()
	{
		renderer.material.color = UnhighlightedColor;
		
		enabled = true;
		
		timePassed = 0f;
		
		counter = 0f;
		direction = 1.0f;
        
        if (renderer.enabled == false)
        {
            renderer.enabled = true;
        }
	}

	// Update is called once per frame
	protected override void OnUpdate(float deltaTime)
    {
        timePassed += Time.deltaTime;

        if (timePassed > maxTime)
        {
            StopEffect();
        }
        else
        {
            // counter starts at 0 with direction 1, so it climbs one per frame until passing 150,
            // then falls at 200 per second until below 0, then rises again.
            if (counter > 150f)
            {
                direction = -200f * Time.deltaTime;
            }
            else if (counter < 0f)
            {
                direction = 200f * Time.deltaTime;
            }

            counter += direction;

            Color color = UnhighlightedColor;
            // Example: red 0.5 gives 128 plus counter, capped at 255, then divided by 256 back to
            // the 0 to 1 range.
            float rv = Mathf.Min(255f, color.r * 256f + counter);
            float gv = Mathf.Min(255f, color.g * 256f + counter);
            float bv = Mathf.Min(255f, color.b * 256f + counter);
            Color newColor = new Color(rv / 256.0f, gv / 256.0f, bv / 256.0f);

            renderer.material.color = newColor;
        }
	}
}
