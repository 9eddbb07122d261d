using UnityEngine;

public class ObstacleRotator : MonoBehaviour {

	public Vector3 Rotatevalue = new Vector3(0,0,360);
	private float RotateInterval = 5f;
	
	// Use this for initialization
	void Start () {
		Move();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Move()
	{
		// Each pass adds one full turn and calls itself back when done, so the rotation never
		// stops.
		iTween.RotateAdd(gameObject, iTween.Hash("time", RotateInterval, "amount", Rotatevalue, "easeType", iTween.EaseType.linear, "onComplete", "Move"));
		// The interval shrinks by half a second per turn but never below 3 seconds, so the spin
		// speeds up only until then: 5, 4.5, 4 and so on.
		RotateInterval = Mathf.Clamp(RotateInterval - 0.5f, 3f, 5f);
	}
}
