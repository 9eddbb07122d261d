/*
 * Launches waves of thrown objects from a table of batches. ThrowElements reads the row for
 * GameModel's current batch and starts one ThrowElement coroutine per entry that is not -1,
 * staggering them by 0.2 s. It then advances the batch index, wrapping after the last row. Each
 * coroutine spawns the chosen prefab at a source point and pushes it toward the matching
 * destination point. Throwable compares GameModel's mode against the GameMode enum declared here.
 */
using UnityEngine;
using System.Collections;

public enum GameMode{NORMAL,BONUS,TIME} 

public class Thrower : MonoBehaviour 
{
	public Transform[] SourcePositions;
	public Transform[] DestinationPositions;
	public   static int[,] sequence;
	public Transform Direction;
	
	public GameMode CurrentMode;
	
	
	/// <summary>
	/// Each row is one batch of eleven columns. ThrowElements reads the first ten, and any value
	/// other than -1 is used as an index into GameModel's thrownObject.
	/// </summary>
	public static int[,] SequenceForLifeAndBomb = new int[,]
	{
		{-1,3,-1,-1,-1,-1,-1,-1,-1,-1,1},
		{-1,-1,4,-1,-1,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,3,4,-1,-1,-1,-1,-1,1},
		{-1,-1,0,5,-1,-1,-1,-1,-1,7,1},
		{-1,-1,-1,-1,6,-1,4,-1,-1,-1,1},
		{-1,-1,-1,-1,-1,7,-1,-1,-1,-1,1},
		{-1,-1,-1,-1,3,0,8,2,-1,-1,1},
		{-1,-1,6,-1,-1,-1,0,9,-1,-1,1},
		{-1,-1,7,-1,5,-1,-1,-1,8,3,1},
		{-1,-1,4,-1,-1,-1,-1,-1,-1,9,1},
		{0,-1,-1,8,-1,-1,-1,-1,0,-1,2},
		{4,3,-1,-1,-1,-1,-1,-1,-1,-1,0},
		{-1,-1,4,5,-1,-1,-1,-1,-1,-1,0},
		{-1,-1,-1,-1,6,7,-1,-1,-1,-1,0},
		{-1,-1,-1,-1,-1,-1,8,9,-1,3,0},
		{-1,-1,-1,-1,-1,-1,-1,-1,3,4,1},
		{-1,4,-1,-1,3,-1,-1,6,-1,0,1},
		{-1,-1,-1,0,4,-1,-1,-1,5,-1,1},
		{-1,-1,6,-1,0,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,3,5,-1,-1,-1,-1,-1,1},
		{-1,-1,6,-1,-1,-1,-1,9,0,-1,1},
		{-1,-1,7,-1,2,-1,-1,-1,8,-1,1},
		{-1,-1,4,-1,-1,-1,-1,-1,-1,9,1},
		{-1,-1,0,8,-1,-1,-1,-1,-1,4,1}
	};
	
	
	/// <summary>
	/// Same layout as SequenceForLifeAndBomb: 24 rows of 11 columns.
	/// </summary>
	public static int[,] SequenceForBombAndTime = new int[,]
	{
		{-1,11,-1,-1,-1,-1,-1,-1,-1,-1,1},
		{-1,-1,4,-1,-1,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,3,4,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,5,-1,-1,0,-1,-1,7,1},
		{-1,-1,-1,-1,6,-1,4,-1,-1,-1,1},
		{-1,-1,-1,-1,11,7,-1,-1,-1,-1,1},
		{1,-1,-1,-1,3,0,8,-1,-1,-1,1},
		{-1,-1,6,-1,-1,-1,-1,9,-1,-1,1},
		{-1,-1,7,-1,5,11,-1,-1,8,-1,1},
		{-1,-1,4,-1,-1,-1,-1,0,-1,9,1},
		{0,-1,-1,8,-1,-1,-1,-1,-1,-1,2},
		{4,3,-1,-1,-1,-1,-1,-1,1,-1,0},
		{-1,-1,4,5,-1,-1,-1,-1,-1,-1,0},
		{-1,-1,-1,11,6,7,-1,-1,-1,-1,0},
		{-1,-1,-1,-1,-1,11,8,9,-1,-1,0},
		{-1,-1,-1,-1,-1,-1,-1,-1,3,4,1},
		{-1,4,-1,-1,3,-1,-1,6,-1,0,1},
		{-1,-1,-1,-1,4,-1,0,-1,-1,-1,0},
		{-1,-1,6,-1,0,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,3,5,-1,-1,-1,-1,-1,1},
		{-1,-1,6,11,-1,-1,-1,9,-1,-1,1},
		{-1,-1,7,-1,2,-1,-1,-1,8,-1,1},
		{-1,-1,4,-1,-1,-1,-1,-1,0,9,0},
		{0,-1,-1,8,-1,11,-1,-1,1,-1,1}
	};
	
		
		/// <summary>
		/// Same layout as the tables above: 24 rows of 11 columns.
		/// </summary>
		public static int[,] SequenceForTime = new int[,]
	{
		{-1,10,-1,-1,-1,-1,-1,-1,-1,-1,1},
		{-1,-1,4,-1,-1,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,3,4,-1,-1,-1,-1,-1,1},
		{-1,-1,-1,5,-1,-1,-1,-1,-1,7,1},
		{-1,-1,-1,10,6,-1,4,-1,-1,-1,1},
		{-1,-1,-1,-1,2,7,-1,-1,-1,-1,1},
		{-1,-1,-1,-1,3,-1,8,-1,-1,-1,1},
		{-1,-1,6,-1,-1,-1,-1,9,-1,-1,0},
		{-1,-1,7,10,5,-1,-1,-1,8,-1,1},
		{-1,-1,4,-1,1,-1,-1,-1,-1,9,1},
		{-1,-1,-1,8,-1,10,-1,-1,-1,-1,2},
		{4,3,-1,-1,-1,-1,-1,-1,-1,-1,0},
		{-1,-1,4,5,-1,-1,-1,-1,-1,-1,0},
		{-1,-1,-1,-1,6,7,-1,-1,-1,-1,0},
		{-1,-1,-1,-1,-1,-1,8,9,-1,-1,0},
		{-1,-1,-1,-1,-1,-1,-1,-1,3,4,1},
		{-1,4,-1,-1,3,-1,-1,6,-1,-1,1},
		{-1,-1,10,-1,4,-1,-1,-1,-1,-1,1},
		{-1,-1,6,-1,-1,10,-1,-1,-1,-1,0},
		{-1,-1,-1,3,5,-1,-1,-1,-1,-1,1},
		{-1,-1,6,-1,-1,-1,-1,9,-1,-1,1},
		{-1,-1,7,-1,2,-1,-1,-1,8,-1,1},
		{-1,-1,4,-1,1,-1,-1,-1,-1,9,0},
		{-1,-1,-1,8,-1,-1,-1,10,-1,10,1}
	};
	
		
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position,0.5f);
		
		Gizmos.color = Color.red;
		
		// DestinationPositions must be at least as long as SourcePositions, since both are read
		// with the same index.
		for(int i=0;i<SourcePositions.Length;i++)
		{
			Gizmos.DrawLine(SourcePositions[i].position,DestinationPositions[i].position);
		}
		
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void ThrowElements()
	{		
		int throwNumber =0;
	
		// The launch slot is throwNumber, not the column. For the row {-1,-1,-1,3,4,...},
		// thrownObject[3] leaves SourcePositions[0] at 0 s and thrownObject[4] leaves
		// SourcePositions[1] at 0.2 s.
		for(int i = 0; i < 10; i++)
		{
			if(sequence[GameModel.getInstance().currentBatchNumber,i]>-1)
			{
				StartCoroutine(ThrowElement(throwNumber*0.2f, GameModel.getInstance().thrownObject[sequence[GameModel.getInstance().currentBatchNumber,i]], throwNumber) );
				throwNumber++;
			}
		}
		// The batch index wraps by the row count: with a 24-row table, batch 23 is followed by
		// batch 0.
		GameModel.getInstance().currentBatchNumber++;
		GameModel.getInstance().currentBatchNumber = GameModel.getInstance().currentBatchNumber%sequence.GetLength(0);
	}
	
IEnumerator ThrowElement(float waitTime, GameObject g, int ThrowNumber)
{
	// The swoosh plays as soon as the coroutine starts, before the delay, so the sounds for a
	// whole batch start in the same frame.
	GameModel.getInstance().AirSwooshAudio.GetComponent<AudioSource>().Play();
	
	yield return new WaitForSeconds(waitTime);
	
	GameObject objectCopy = Instantiate(g,SourcePositions[ThrowNumber].position, g.transform.rotation) as GameObject;
	
	objectCopy.GetComponent<Rigidbody>().isKinematic = false;
	// The force is the unit direction from source to destination, scaled by an integer from 900 to
	// 1199, because integer Random.Range excludes its maximum.
	objectCopy.GetComponent<Rigidbody>().AddForce((DestinationPositions[ThrowNumber].position - SourcePositions[ThrowNumber].position).normalized*Random.Range(900,1200));
	
	objectCopy.GetComponent<Rigidbody>().AddTorque(Random.Range(-100f,100f),Random.Range(-100f,100f),Random.Range(-100f,100f));
	// Each copy is destroyed five seconds after it spawns, which limits how long missed objects
	// stay in the scene.
	Destroy(objectCopy,5);	
}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
