/*
 * After a three-second wait, the object jumps to a fixed start point, then moves linearly to
 * Target over two seconds, restarting from the start point on every loop.
 */
using UnityEngine;
using System.Collections;

public class MoveFingerLeftToright : MonoBehaviour {

	public Transform Target;
	// Use this for initialization
	void Start () {
		
		StartCoroutine(StartShowingFinger());
	}
	
	private IEnumerator StartShowingFinger()
	{
		yield return new WaitForSeconds(3);
		transform.position = new Vector3(-18.45875f, -7.256148f, -9.616257f);
		iTween.MoveTo(gameObject, iTween.Hash("time", 2f, "position", Target, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		
	}
}
