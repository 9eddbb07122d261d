/*
 * Runs the intro scene. It fades in and resets the time scale on start. Each frame it casts a ray
 * from every touch up to 100 units, and touching the collider named "Go" fades out and loads the
 * main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroSceneHandler : MonoBehaviour
{
	private Ray ray;
	private RaycastHit[] hits;
		// Use this for initialization
		void Start ()
        {

            Fader.getInstance().FadeOut();
            Time.timeScale = 1.0f;
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Copies this frame's touch positions before raycasting.
			List<Vector2> touchPos=new List<Vector2>();

			foreach (Touch touch in Input.touches)
			{

				touchPos.Add( touch.position);

			}
			foreach (Vector2 pos in touchPos)
			{
				
				ray = Camera.main.ScreenPointToRay(pos);
			
				RaycastHit hit;
				// Only colliders within 100 units of the camera can be hit.
				if (Physics.Raycast(ray, out hit, 100.0f))
				{

					
					if(hit.collider.name=="Go")
					{
						
						StartCoroutine(LoadScene("Main Menu Scene"));
					}
					

				}
			

			}
		}
	IEnumerator LoadScene(string sceneName)
	{
		Fader.getInstance().FadeIn();
		// 0.5 s at time scale 1, matching the fader's 0.5 s tween.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(sceneName);
	}
	}
