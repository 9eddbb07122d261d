/*
 * Runs the game-over scene. Start shows the last score and the high score for the saved mode and
 * marks a new record, then counts finished games and shows an interstitial on every third one. The
 * menu options are throwable objects. Slicing one plays its effects and sound, then its name picks
 * an action: retry, main menu, share, or close the share board. The share object is not destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameOverMenuHandler : MonoBehaviour
{
	public TextMesh ScoreValue;
	public TextMesh HighScoreValue;
	public TextMesh CongratulationText;

	public GameObject SuccessBoard;
	public GameObject FailedBoard;
    public GameObject FacebookBoard;
    public GameObject NoInternetConn;
	public GameObject ShareManagerGameObject;
	public List<GameObject> Effects = new List<GameObject>();
	public List<GameObject> AudioEffects = new List<GameObject>();


	/// <summary>
	/// Together these allow one share per scene, and none in the first 2 s after app start.
	/// </summary>
	private bool canShareOnFaceBook=true;
	private float nextFBClick=2f;
    private void SliceSensorCollision(GameObject CollideWith)
    {
		Throwable DestroyedObject = CollideWith.GetComponent<Throwable>();
		if (DestroyedObject == null)
			return;

		// Effects from sliced menu items are destroyed after 1 s.
		if (CollideWith.name != "FaceBookShare")
		{
			foreach (int EffectIndex in CollideWith.GetComponent<Throwable>().MyDestoryEffects)
			{
				GameObject newDestroyEffect = (GameObject)Instantiate(Effects[EffectIndex], CollideWith.transform.position, Quaternion.identity);
				Destroy(newDestroyEffect,1f);
			}
			AudioEffects[CollideWith.GetComponent<Throwable>().MyDestoryAudio].audio.Play();
			Destroy(CollideWith);
		}

		// The name can still be read after Destroy, because removal happens at the end of the
		// frame.
		switch (CollideWith.name)
		{
			case "Retry":
				
				StartCoroutine(LoadScene("GameScene"));
				break;
			case "Main Menu":
             
				StartCoroutine(LoadScene("Main Menu Scene"));
                break;
			case "FaceBookShare":
			// After the first share canShareOnFaceBook stays false within this class, so later
			// slices do nothing. Time.time counts from app start.
			if (canShareOnFaceBook&&Time.time>nextFBClick)
			{
				nextFBClick=Time.time+2f;
				canShareOnFaceBook=false;
				SharefaceBook();

			}
				break; 
			// Closes the share board and all of its panels.
			case "FaceBookOK":
				HideFaceBookBoard();
				break;
		}
    }
    // Use this for initialization
    void Start()
    {
        // Gameplay may have left the time scale at 0.4 or 1.3, and this scene runs at normal
        // speed.
        Time.timeScale = 1f;
        Fader.getInstance().FadeOut();

		ScoreValue.text = PlayerPrefs.GetFloat("CurrentScore"+PlayerPrefs.GetInt("Mode")).ToString();
		HighScoreValue.text = PlayerPrefs.GetFloat("HighScore"+PlayerPrefs.GetInt("Mode")).ToString();
		// The scores are compared as text. Because TriggerGameOver saves the high score first, a
		// score of 450 that set the record shows "450" in both places. A score of 0 never counts
		// as a record.
		if (ScoreValue.text!="0"&& ScoreValue.text == HighScoreValue.text)
		{
			CongratulationText.text="NEW RECORD";
		}
		else
		{
			CongratulationText.text=string.Empty;
	
		}
        // The count persists across sessions, so the 3rd, 6th, 9th and later games show the ad.
        PlayerPrefs.SetInt("NumberOfTimeGamePlayed", PlayerPrefs.GetInt("NumberOfTimeGamePlayed") + 1);
        if(PlayerPrefs.GetInt("NumberOfTimeGamePlayed")%3==0)
        {
            ShowInterstitial();
        }
    }

    public void ShowInterstitial()
    {
        AdScript.getInstance().ShowInterstitial();
    }
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{

			StartCoroutine(LoadScene("Main Menu Scene"));
		}
	}
	 IEnumerator LoadScene(string sceneName)
	{
		Fader.getInstance().FadeIn();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(sceneName);
	}
	
	
	/// <summary>
	/// Opens the share dialog in an external browser.
	/// </summary>
	public void SharefaceBook()
	{
		Application.OpenURL("https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID& " +
			"link=https://play.google.com/store/apps/details?id=com.tortanor.moneyninja& " +
			" picture=http://assets.example/MoneyNinja/logo.png& " +
			" name=Money Ninja& " +
			" caption=The Ninja strikes again!& " +
			" description= The thieves are getting away with the money. Only you can use your mad ninja skills to grab back all the savings!! You gotta slice and dice fast, but be careful of acidic dynamites thrown by those tricky robbers!!.& " +
			" redirect_uri=https://www.facebook.com/");

	}
	/// <summary>
	/// Shows the share board with either the success panel or the failure panel.
	/// </summary>
	public void ShowFaceBookReturnMessage(bool isSuccess)
	{
		FacebookBoard.SetActive(true);
		if (isSuccess)
		{
			SuccessBoard.SetActive(true);
			FailedBoard.SetActive(false);
		}
		else
		{
			SuccessBoard.SetActive(false);
			FailedBoard.SetActive(true);

		}

	}
	private void HideFaceBookBoard()
	{
		SuccessBoard.SetActive(false);
		FailedBoard.SetActive(false);
		NoInternetConn.SetActive(false);
		FacebookBoard.SetActive(false);
	}
}
