using UnityEngine;

public class ParticleUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		ParticleSystem ps = GetComponent<ParticleSystem>();
		// A sorting layer named "Particles" must exist in the project.
		ps.GetComponent<Renderer>().sortingLayerName = "Particles";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
