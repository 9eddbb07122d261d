using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ArcadeGameController : MonoBehaviour {
	
	public GUISkin GameSkin;
	private GameObject objectCopyLeft;
	private GameObject objectCopyRight;
	public Vector3 rightVector;
	public Vector3 leftVector;
	
	private float beforeTime;
	private float nextTime;
	public bool thePauseButton;
	private int totalMissed;
	private int totalScore;
	private float startTime;
	
	private int restSeconds;
	private int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	private int countDownSeconds;
	public static float originalWidth = 1280;
	public static float originalHeight = 800;
	private int upperlimit;
	
	
	public List<GameObject> boxes = new List<GameObject>();

	
	public Texture2D cameraTexture;
	
	
	// Use this for initialization
	
	void Start()
	{
		// Builds the fade overlay now so that LoadScene can fade it in later.
		iTween.CameraFadeAdd(cameraTexture,200);//I call it to initalize.
		
		moneyBundleCounter=0;
		if(Application.loadedLevelName=="Arcade Game Scene")
		{
			// The upper limit is exclusive, so only the first 4 or 5 boxes are ever spawned. Any
			// other scene leaves it at 0, and then boxes[0] is used every time.
			upperlimit = 4;
			countDownSeconds = 60;
			
		}else if(Application.loadedLevelName=="Zen Game Scene")
		{
			upperlimit = 5;
			countDownSeconds = 120;
		}
		
		nextTime = Time.time;
	    beforeTime = nextTime;
		totalMissed=0;
		totalScore=0;
		startTime = Time.time;
	}
	
	IEnumerator LoadScene(string sceneName)
	{
		iTween.CameraFadeTo(1,0.5f); 
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel(sceneName);
	}
	
	
	// update is always called once per frame.
	void Update()
	{
		if(thePauseButton==false)
		{
			nextTime=Time.time;
			// this checks the value of next time to before time, if the value
			// is greater than spawningtime, it adds the code of
			// instantiate a new object!
			if((nextTime-beforeTime)>=boxGenerateSpeed)
			{
				//this resets the before time as the code executes
				beforeTime=nextTime;
		
				// this grabs one of the random objects I chose and creates an instant
				//of it with the spawn position and default rotation.
				
				int coinLeft = UnityEngine.Random.Range(0,upperlimit);
				
				int coinRight = UnityEngine.Random.Range(0,upperlimit);
				
				
				// Integer Range gives a y of -2 to -9. Spawns come at x -25 and 25 and are pushed
				// toward the middle and upward.
				objectCopyLeft = Instantiate(boxes[coinLeft],new Vector3(-25,UnityEngine.Random.Range(-2,-10),0),Quaternion.identity) as GameObject;
				objectCopyLeft.rigidbody.isKinematic = false;
				
				objectCopyRight = Instantiate(boxes[coinRight],new Vector3(25,UnityEngine.Random.Range(-2,-10),0),Quaternion.identity) as GameObject;
				objectCopyRight.rigidbody.isKinematic = false;
				
				
				rightVector.x = 600;
				rightVector.y = 600;
				rightVector.z = 0;
					
				leftVector.x = -600;
				leftVector.y= 600;
				leftVector.z =0;
				
				// this function gives the object some force to move.
				objectCopyLeft.rigidbody.AddForce(rightVector);
				objectCopyLeft.rigidbody.AddTorque(UnityEngine.Random.Range(-100f,100f),UnityEngine.Random.Range(-100f,100f),UnityEngine.Random.Range(-100f,100f));
				
				// this function gives the object some force to move.
				objectCopyRight.rigidbody.AddForce(leftVector);
				
				objectCopyRight.rigidbody.AddTorque(UnityEngine.Random.Range(-100f,100f),UnityEngine.Random.Range(-100f,100f),UnityEngine.Random.Range(-100f,100f));
			}
		}
		
	}
	
	public void Missed()
	{
			totalMissed++; 
		
	}
	
	float boxGenerateSpeed=1f;
	
	public void increaseScore()
	{
		
		totalScore++;
		
		PlayerPrefs.SetInt("Score", totalScore);
		
	
		
	}
	
	private int moneyBundleCounter;
	public void increaseMoney()
	{
		
		moneyBundleCounter++;		
		
		
		
	}
	
	float previousGenerateSpeed;
	bool isGameOver=false;
	bool isLoadingGameOver=false;
	 
	void OnGUI()
	{
		ScaleScreen();
		
		GUI.skin = GameSkin;
		
		float t = Time.time - startTime;
		// The value is cast to an integer before CeilToInt, so it is already whole and the ceiling
		// has no effect. For example, 60 - 12.7 = 47.3 becomes 47, which shows as 00:47.
		restSeconds = (int)(countDownSeconds - t);
		
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		displaySeconds = roundedRestSeconds % 60;
		displayMinutes = roundedRestSeconds / 60;
		
		// A whole-second multiple of 30 lasts many frames, so the previous-speed guard makes sure
		// the 0.2 speed-up is applied only once per such second.
		if(roundedRestSeconds%30 == 0)
		{
			if(previousGenerateSpeed != boxGenerateSpeed)
			{
				boxGenerateSpeed-=.2f;
				previousGenerateSpeed = boxGenerateSpeed;
			}
		} else if(roundedRestSeconds%30 != 0)
		{
			previousGenerateSpeed = 0;
		}
		
		if(roundedRestSeconds == 0)
		{
			// Once set, this stays true; the LoadScene coroutine below starts only once.
			isGameOver = true;
		}
		
		string countDown = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
		
		// Scores
		GUI.Box(new Rect(900,10,500,150),"Score : "+	 Camera.main.GetComponent<ArcadeGameController>().totalScore,"Score");
		GUI.Box(new Rect(20,10,500,150),"Time left : "+countDown,"TimeLeft");
		
		if(isGameOver && !isLoadingGameOver)
		{
			 isLoadingGameOver = true;
			 StartCoroutine(LoadScene("Game Over Scene"));
			
		
			
		}

		// Pausing sets timeScale to 0, but Update still checks thePauseButton directly.
		thePauseButton = GUI.Toggle(new Rect(100,50,100,30),thePauseButton,"Pause");
	    
		if(thePauseButton){
			Time.timeScale=0f;
		}

		else{

			Time.timeScale=1f;

		}
	}
	
	void LookAfterMoving()
	{
		
		StartCoroutine(LoadScene("Zen Game Scene"));
		Application.LoadLevel("Main Menu Scene");
	}
	
	public static void ScaleScreen()
	{
		Vector3 scale;
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1f;
		// GUI drawn later uses a fixed 1280x800 layout, stretched to fit the actual screen.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,scale);
	}
}
