/*
 * Turns touches into slices each frame. Every touch is raycast into the scene, the hit's XY
 * movement since the previous hit gives a swipe speed, and the hit collider's name decides the
 * action. Background hits move a sword effect, menu buttons go to CallForPausePLay, and fast
 * swipes over other colliders send SliceSensorCollision. A big item in GameScene instead goes
 * through SliceMultiple, which freezes it and adds score on each hit until slicingEndTime, when
 * Update finally slices it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slicer : MonoBehaviour {
		
	public GameObject[] SwordEffect;
	Ray ray;
	RaycastHit[] hits;
	float SliceActiveTime;
	
	float slicingEndTime;
	
	Vector2 previousPosition;
	bool hasPreviousPosition = false;
	Vector2 hitV2;
	float velocity;
	
	bool isBigItemSliced = false;
	Throwable thBig;
	
	float thresholdVelocity = 35f;
	// Use this for initialization
	
	void Start () 
	{
		slicingEndTime = Time.time;
		// Touch input is ignored for the first second after Start.
		SliceActiveTime = Time.time + 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(Time.time < SliceActiveTime)
		{
			return;
		}
		List<Vector2> PositionList = new List<Vector2>();
		
		foreach(Touch touch in Input.touches)
		{
			PositionList.Add (touch.position);
		}
		if(PositionList.Count == 0)
		{
			// The finger was lifted, so the next touch starts a new swipe.
			hasPreviousPosition = false;
		}
		
		int index=0;
		
		foreach(Vector2 screenPos in PositionList)
		{
			//cast a ray for each touch
			ray = Camera.main.ScreenPointToRay(screenPos);
		 
		   RaycastHit hitop;
	        if (Physics.Raycast(ray, out hitop,100)) 
			{
				
					hitV2 = new Vector2(hitop.point.x,hitop.point.y);
				
					// Speed is in world units per second: hits 0.5 apart with a 0.01 s frame give
					// 50, above the threshold of 35. The first hit of a swipe gives 0, so it never
					// slices.
					velocity = hasPreviousPosition ? (hitV2-previousPosition).magnitude/Time.deltaTime : 0;
					//save the new as old for next iteration
				
					previousPosition = hitV2;
					hasPreviousPosition = true;
			
			// Returning here also skips the remaining touches and the big-item timeout check for
			// this frame.
			if(hitop.collider.name == "Window" || hitop.collider.name == "Sword")
			{
				return;				
			}
			
			if(hitop.collider.name == "BackgroundImage")
			{
			  // SwordEffect needs one entry per simultaneous touch, because it is indexed by the
			  // touch's position in the list.
			  SwordEffect[index].transform.position = hitop.point+new Vector3(0,0,-1);						
			}  else if( hitop.collider.name == "PausePlayButton" ||  hitop.collider.name == "QuitGameButton" || hitop.collider.name == "ResumeButton")
			{
				 gameObject.SendMessage("CallForPausePLay",hitop.collider.gameObject);
			
			}else if(velocity>thresholdVelocity)
			{		
				Throwable th = hitop.collider.GetComponent<Throwable>();
				if(hitop.collider.gameObject.tag!="Obstacle" && hitop.collider.gameObject.name!="HelpButton" && hitop.collider.gameObject.name!="HelpWindow" && hitop.collider.gameObject.name!="FaceBookShare" )
				{
					// A big item in GameScene takes repeated hits for score; elsewhere it is
					// sliced normally, as is a collider that lacks Throwable.
					if(th != null && th.isBigItem && (Application.loadedLevelName == "GameScene"))
					{
						 thBig = th;
						 SliceMultiple(thBig);
					}else
					{
						gameObject.SendMessage("SliceSensorCollision",hitop.collider.gameObject);
					}
				
			    }else
				{
					gameObject.SendMessage("SliceSensorCollision",hitop.collider.gameObject);
				}
				
		     }
			
			}
			
			index++;
		}// For each vector closed
		
		if(isBigItemSliced)
		{
			if(Time.time>slicingEndTime)
			{
				if(thBig == null)
				{
					return;
				}
				isBigItemSliced = false;
				
				gameObject.SendMessage("SliceSensorCollision",thBig.gameObject);
			}
		}
	}
	
	public void SliceMultiple(Throwable th)
	{
		 GameHistory.getInstance().CurrentScore = GameHistory.getInstance().CurrentScore + th.Score;
		
		 iTween.ShakePosition(gameObject, iTween.Hash("time", .2f, "amount", new Vector3(2,2,2), "easeType", iTween.EaseType.easeInOutBack));
		 
		 
		// Only the first hit freezes the item and starts the two-second window. Later hits only
		// add score and shake.
		if(!isBigItemSliced)
		{
			th.GetComponent<Rigidbody>().isKinematic = true;	
			isBigItemSliced = true;
				
			 GameModel.getInstance().NextThrowTime = Time.time + 2.5f;
			 slicingEndTime = Time.time + 2f;
			print("Start");
		}
	}
}
