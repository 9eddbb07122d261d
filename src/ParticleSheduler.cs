/*
 * Keeps the particle emitter silent at start and switches emission on once Schedule seconds have
 * passed.
 */
using UnityEngine;
using System.Collections;

public class ParticleSheduler : MonoBehaviour 
{
	public float Schedule;
	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<ParticleEmitter>().emit = false;
		StartCoroutine(StartEmitting());
	}
	
	IEnumerator StartEmitting()
	{
		yield return new WaitForSeconds(Schedule);
		gameObject.GetComponent<ParticleEmitter>().emit = true;
	}
}
