/*
 * Pauses and resumes play when Slicer reports a hit on the pause, quit or resume button, switching
 * Time.timeScale and which of ResumeQuitWindow and the pause button is shown.
 */
using UnityEngine;

public class PausePlayQuitButton : MonoBehaviour 
{
	public GameObject ResumeQuitWindow;
	public GameObject pausePlayButton;

	bool isRunning = true;
	// Use this for initialization
	void Start () 
	{
		isRunning = true;
		ResumeQuitWindow.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Called by name through SendMessage from Slicer. Any name other than the two checked here,
	/// such as ResumeButton, hides the window, shows the pause button and restores play.
	/// </summary>
	void CallForPausePLay(GameObject CollideWith)
	{
		if(CollideWith.name == "PausePlayButton")
		{
			if(isRunning)
			{
				ResumeQuitWindow.SetActive(true);
				pausePlayButton.SetActive(false);
				Time.timeScale = 0;
				isRunning = false;
			}
			else
			{
				Time.timeScale = 1;
				isRunning = true;
			}
		}
		else if(CollideWith.name == "QuitGameButton")
		{
			// Time.timeScale is global and stays as set across a level load, so it is reset to 1
			// before leaving.
			Time.timeScale = 1;
			Application.LoadLevel("Main Menu Scene");
		} else
		{
			pausePlayButton.SetActive(true);
			ResumeQuitWindow.SetActive(false);
			isRunning = true;
			Time.timeScale = 1;
		}
	}
}
