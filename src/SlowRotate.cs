using UnityEngine;

public class SlowRotate : MonoBehaviour {

	public Vector3 Rotatevalue;
	// Use this for initialization
	void Start () {
		Move();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Move()
	{
		// The object turns by Rotatevalue every 5 seconds, without end.
		iTween.RotateAdd(gameObject, iTween.Hash("time", 5, "amount", Rotatevalue,  "loopType", iTween.LoopType.loop, "easeType", iTween.EaseType.linear));
	}
}
