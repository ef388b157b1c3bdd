/*
 * Effect spawned by bullets that removes its object once its particle system has stopped.
 */
using UnityEngine;

public class bullet_particle : MonoBehaviour {

	private ParticleSystem ps;
	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if (ps.isStopped)
			Destroy (gameObject);
	}
}
