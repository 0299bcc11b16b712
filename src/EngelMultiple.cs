/*
 * On each reuse from the pool, fills this object with two to four obstacles taken from the pool.
 * Each obstacle is picked at random between two prefab names and set back along Z from the
 * InputEnd child. Each one gets its index as ZOrder, so InputStart can sort them front to back.
 */
using UnityEngine;

public class EngelMultiple : DecorSignal
{

	void CreateInternalEngels ()
	{
		float sourcePoint = transform.FindChild ("InputEnd").transform.localPosition.z;
		// The integer Random.Range leaves out its upper bound, so the count is 2, 3 or 4.
		int engelCount = Random.Range (2, 5);
		for (int i = 1; i <= engelCount; i++) {
			if (Random.Range (0f, 1f) < 0.5f) {
				GameObject altEngel = PoolSystem.NeedObject ("EngelAlt");
				altEngel.transform.parent = transform;
				// Obstacle i sits 4 units per index before InputEnd; with sourcePoint 20 and three
				// obstacles they land at Z 16, 12 and 8.
				altEngel.transform.localPosition = new Vector3 (-0.007284954f, 0.001850989f, sourcePoint - 4f * i);
				altEngel.transform.localEulerAngles = Vector3.zero;
				altEngel.GetComponent<Engel> ().ZOrder = i;
				altEngel.GetComponent<Engel> ().IsAlt = true;
			} else {
				GameObject ustEngel = PoolSystem.NeedObject ("EngelUst");
				ustEngel.transform.parent = transform;
				ustEngel.transform.localPosition = new Vector3 (0f, 0f, sourcePoint - 4f * i);
				ustEngel.transform.localEulerAngles = Vector3.zero;

				ustEngel.GetComponent<Engel> ().ZOrder = i;
				ustEngel.GetComponent<Engel> ().IsAlt = false;
			}
		}
		
	}
	
	
	protected override void DoPrepareForReUse ()
	{
		CreateInternalEngels ();
		base.DoPrepareForReUse ();
	}
}
