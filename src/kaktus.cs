/*
 * On start, scales the object uniformly by one random factor between 0.5 and 0.9.
 */
using UnityEngine;		

public class kaktus : MonoBehaviour {

	public kaktus()
	{

	}

	// Use this for initialization
	void Start () {

		float kaktusSize = Random.Range(0.5f, 0.9f);
		transform.localScale = new Vector3(kaktusSize, kaktusSize, kaktusSize);
	}
}
