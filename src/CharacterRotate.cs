/*
 * Eases the character's local roll toward 180 degrees minus 450 times the steering delta, so a
 * delta of 0.1 aims at 135; a positive delta only turns while the angle is above 145, and a zero
 * or negative one only while it is below 215.
 */
using UnityEngine;

public class CharacterRotate : PausableMB
{
	
	public void RotateCharacter(float divergeDelta)
	{
	
		if ((transform.localEulerAngles.z > 145 && divergeDelta >0)
			|| (transform.localEulerAngles.z < 215 && divergeDelta <=0))
			transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, new Vector3(0, 0, 180 - divergeDelta * 450), Time.deltaTime * 5);
	}
}
