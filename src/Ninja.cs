using UnityEngine;

public class Ninja : MonoBehaviour {
	
	public float NextChangingTime;
	public int currentPosition;
	public Transform[] positions;
	
	/// <summary>
	/// One slot for each entry in positions, sized in Start.
	/// </summary>
	private Vector3[] Vectors;
	
	// Use this for initialization
	void Start () 
	{
		NextChangingTime = 0f;
		Vectors = new Vector3[positions.Length];
		for(int i=0;i<positions.Length;i++)
		{
			// Positions are cached once, so moving the position transforms later has no effect.
			Vectors[i] = positions[i].position;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	   if(Time.time > NextChangingTime)
	   {
			NextChangingTime = Time.time + 5f;
			// Teleports every 5 seconds, cycling through the cached points in order and wrapping
			// back to the first.
			transform.position = Vectors[currentPosition];
			currentPosition++;
			currentPosition = currentPosition%positions.Length;
	   }
		
	}
}
