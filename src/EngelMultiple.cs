using UnityEngine;

public class EngelMultiple : DecorSignal
{

	void CreateInternalEngels ()
	{
		float sourcePoint = transform.FindChild ("InputEnd").transform.localPosition.z;
		// The int overload excludes 5, so each reuse spawns 2 to 4 obstacles.
		int engelCount = Random.Range (2, 5);
		// Each obstacle sits 4 units further back from InputEnd; ZOrder follows the spawn index, 1
		// for the nearest.
		for (int i = 1; i <= engelCount; i++) {
			float loop = i;
			// Even odds between a lower and an upper obstacle.
			if (Random.Range (0f, 1f) < 0.5f) {
				GameObject instance1 = PoolSystem.NeedObject ("EngelAlt");
				instance1.transform.parent = transform;
				instance1.transform.localPosition = new Vector3 (-0.007284954f, 0.001850989f, sourcePoint - 4f * loop);
				instance1.transform.localEulerAngles = Vector3.zero;
				instance1.GetComponent<Engel> ().ZOrder = i;
				instance1.GetComponent<Engel> ().IsAlt = true;
			} else {
				GameObject instance2 = PoolSystem.NeedObject ("EngelUst");
				instance2.transform.parent = transform;
				instance2.transform.localPosition = new Vector3 (0f, 0f, sourcePoint - 4f * loop);
				instance2.transform.localEulerAngles = Vector3.zero;

				instance2.GetComponent<Engel> ().ZOrder = i;
				instance2.GetComponent<Engel> ().IsAlt = false;
			}
		}
		
	}
	
	
	protected override void DoPrepareForReUse ()
	{
		// New obstacles are spawned before the base reuse logic runs.
		CreateInternalEngels ();
		base.DoPrepareForReUse ();
	}
}
