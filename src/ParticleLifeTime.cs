using UnityEngine;

public class ParticleLifeTime : MonoBehaviour 
{
	
	public float LifeTime;
	// Use this for initialization
	void Start ()
	{
		// Destroys the object LifeTime seconds after it starts; zero removes it at the end of the
		// frame.
		Destroy (gameObject, LifeTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
