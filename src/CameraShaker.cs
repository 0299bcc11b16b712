/*
 * While shaking is set, each update offsets the main camera from its starting local position by a
 * random vector inside range scaled by power. Stopping the shake puts the camera back at that
 * position. ShakeFor is a coroutine that shakes for a set number of seconds.
 */
using UnityEngine;
using System.Collections;

public class CameraShaker : PausableUpdateMB
{
	public bool shaking;	
	
	private Vector3 initialPosition;	
	private Vector3 targetPosition;	
	public Vector3 range = new Vector3(1, 1, 1);	
	public float power = 0.1f;   
    public float Power
    {
        get
        {
            return power;
        }
        
        set
        {
            power = value;
        }
    }

    public void StopCheckingIfDead()
    {
        checkDead = false;
    }
	
	void Start()
	{
		// Captured once here; StopShaking and every shaking frame work from this position, so
		// camera moves made after Start are overwritten.
		initialPosition = Camera.main.transform.localPosition;
	}
	
	protected override void OnUpdate(float deltaTime)
	{
		if (shaking) {
			// With range (1,1,1) and power 0.1, each axis is offset by up to ±0.1.
			Vector3 localRange = range * power;
			Camera.main.transform.localPosition = initialPosition + new Vector3(
				Random.Range(-localRange.x, localRange.x), 
				Random.Range(-localRange.y, localRange.y),
				Random.Range(-localRange.z, localRange.z));
		}
	}
    
	public void StartShaking()
	{
		shaking = true;
	}
	
	public void StopShaking()
	{
        shaking = false;
		Camera.main.transform.localPosition = initialPosition;
	}
		
	public IEnumerator ShakeFor(float seconds)
	{
		this.StartShaking();
		yield return new WaitForSeconds(seconds);
		this.StopShaking();
        // Sets checkDead again after the shake, undoing StopCheckingIfDead.
        if (!checkDead)
        {
            checkDead = true;
        }
	}
}
