/*
 * Counts a miss when a non-bomb item falls below y = -10 while still moving down during
 * normal-mode gameplay. A life cross turns red, the item is destroyed, and the third miss triggers
 * game over.
 */
using UnityEngine;

public class Throwable : MonoBehaviour 
{
	public int Score = 10;
	public int[] MyDestoryEffects;
	public int MyDestoryAudio;
	public bool isBomb = false;
	public bool IsSnowItem = false;
	public bool isTimeItem = false;
	public bool isBigItem = false;
	
	// Use this for initialization
	void Start () 
	{
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.position.y<-10)
		{
			if(gameObject.rigidbody.velocity.y<0)
			{
				if(GameModel.getInstance().CurrentMode == GameMode.NORMAL)
				{
					if(GameModel.getInstance().CurrentScreen == ScreenList.GAMEPLAY)
					{
						if(!isBomb)
						{
						// MissedCounter indexes LifeCrosses before it is incremented, so misses
						// one to three mark crosses 0, 1 and 2.
						GameModel.getInstance().LifeCrosses[GameHistory.getInstance().MissedCounter].GetComponent<SpriteRenderer>().sprite =  GameModel.getInstance().LifeRedCrossTexture;
				
						GameHistory.getInstance().MissedCounter++;
						
						if (GameHistory.getInstance().MissedCounter == 3)
						{
							GameModel.getInstance().TriggerGameOver();
						}
						Destroy(gameObject);
						}
					}
				}	
			} 
		}
	}
}
