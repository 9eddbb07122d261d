/*
 * Runs the gameplay scene. Start fades in the view and calls GameStart, which reads the mode from
 * PlayerPrefs, sets up the HUD, the obstacle and the throw sequence. Update launches objects from
 * the throwers on an interval that shrinks with each throw, runs the countdown in modes other than
 * NORMAL and shows the score. SliceSensorCollision handles each sliced object: it plays effects
 * and adds score, and it can end the game, slow time or add seconds. A combo check runs on each
 * slice. Game over saves the high score and loads the "GameOver" scene after a fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum ScreenList{GAMEPLAY,GAME_OVER}

public class GameModel : MonoBehaviour
{
    private static GameModel uniqueInstance;
    /// <summary>
    /// Prefabs indexed by the numbers in a Throwable's MyDestoryEffects.
    /// </summary>
    public List<GameObject> Effects = new List<GameObject>();

    public List<GameObject> thrownObject = new List<GameObject>();

    public List<Thrower> Throwers_UP;
    public List<Thrower> Throwers_ALL;
    /// <summary>
    /// Indexed by a Throwable's MyDestoryAudio. Index 4 is the obstacle hit sound.
    /// </summary>
    public List<GameObject> AudioEffects = new List<GameObject>();



    /// <summary>
    /// These three hold absolute Time.time values, not intervals.
    /// </summary>
    public float NextComboShowTime;
    public float NextThrowTime;
    public float NextVibrateTime;
    public ScreenList CurrentScreen = ScreenList.GAMEPLAY;
    public GameMode CurrentMode = GameMode.TIME;
    public GameObject[] LifeCrosses;
    public Sprite LifeRedCrossTexture;
    public TextMesh GuiTimer;
    public TextMesh GuiScore;
    public TextMesh GuiBestScore;
    /// <summary>
    /// Times of the slices in the current combo chain.
    /// </summary>
    private List<float> SliceTimes = new List<float>();
    /// <summary>
    /// Row of Thrower.sequence used to time the next throw.
    /// </summary>
    public int currentBatchNumber;
    /// <summary>
    /// Shrinks by 0.012 per throw and never goes below 0.2.
    /// </summary>
    private float ThrowInterval = 1f;
    private float VibrateInterval = 0.2f;
    public int CurrentActiveThrowerIndex = 0;
    public GameObject ShortHitEffect;
    public GameObject FullScreenLightEffect;
    public GameObject SnowFullScreen;
    public float NextSnowFullScreenTime;
    public GameObject ToolTip3DText;
    public GameObject ToolTip3DTextRed;
    /// <summary>
    /// Normal game speed. GoBackToOriginalTimeScale and GameStart restore it after slow motion.
    /// </summary>
    private float OriginalTimeScaleValue = 1.3f;
    public GameObject Obstacle;

    public GameObject TimeUpAudio;
    public GameObject AirSwooshAudio;
    int numberOfhitCount = 0;
    /// <summary>
    /// WaitForSeconds follows Time.timeScale. After a bomb sets it to 0.4, the 0.9 s wait lasts
    /// 2.25 real seconds.
    /// </summary>
    IEnumerator LoadScene(string sceneName)
    {
        Fader.getInstance().FadeIn();
        yield return new WaitForSeconds(0.9f);
        Application.LoadLevel(sceneName);
    }
    /// <summary>
    /// If none exists, a new object named "Main Camera" gets the component.
    /// </summary>
    public static GameModel getInstance()
    {
        if (!uniqueInstance)
        {
            uniqueInstance = FindObjectOfType(typeof(GameModel)) as GameModel;
            if (!uniqueInstance)
            {
                GameObject g = new GameObject();
                g.name = "Main Camera";
                uniqueInstance = g.AddComponent(typeof(GameModel)) as GameModel;

            }

        }
        return uniqueInstance;
    }
    /// <summary>
    /// Leaving GAMEPLAY stops the countdown check in Update and slice handling, so this does not
    /// repeat every frame. The HighScore setter stores the score only if it is higher.
    /// </summary>
    public void TriggerGameOver()
    {
        CurrentScreen = ScreenList.GAME_OVER;
        GameHistory.getInstance().HighScore = GameHistory.getInstance().CurrentScore;
        StartCoroutine(LoadScene("GameOver"));


    }
    /// <summary>
    /// A combo needs three slices, each within 0.08 s of the one before. A longer gap drops the
    /// earlier slices, and the slice just added starts a new chain.
    /// </summary>
    public void CheckForCombo(Vector3 Position)
    {

        SliceTimes.Add(Time.time);

        // Slices at 10.00, 10.05 and 10.20: the last gap is 0.15 > 0.08, so only 10.20 remains.
        if (SliceTimes.Count > 1 && SliceTimes[SliceTimes.Count - 1] - SliceTimes[SliceTimes.Count - 2] > 0.08f)
        {
            SliceTimes.RemoveRange(0, SliceTimes.Count - 1);
        }
        // At most one combo per 0.25 s. If the cooldown blocks the third slice, the count passes 3
        // and this stays false until a gap starts a new chain.
        if (Time.time > NextComboShowTime && SliceTimes.Count == 3)
        {

            NextComboShowTime = Time.time + 0.25f;
            // Cleared so that ShowCombo counts only the slices that come during its delay.
            SliceTimes.Clear();
            StartCoroutine(ShowCombo(Position));
        }

    }

    /// <summary>
    /// Slices added during the 0.24 s wait raise the combo. Two more give "COMBO 5" and 60 × 5 =
    /// 300 points, and none gives 3 and 180.
    /// </summary>
    IEnumerator ShowCombo(Vector3 Position)
    {
        yield return new WaitForSeconds(0.24f);
        ShowToolTip(ToolTip3DText, "COMBO" + Environment.NewLine + "  " + (SliceTimes.Count + 3).ToString(), Position);
        GameHistory.getInstance().CurrentScore += 60 * (3 + SliceTimes.Count);
        SliceTimes.Clear();

    }
    /// <summary>
    /// The mode must be set before OnGameStart, because GameHistory builds its PlayerPrefs keys
    /// from CurrentMode.
    /// </summary>
    public void GameStart()
    {
       
        numberOfhitCount = 0;
        NextSnowFullScreenTime = Time.time;

        NextComboShowTime = Time.time;
        Time.timeScale = OriginalTimeScaleValue;

        CurrentMode = (GameMode)PlayerPrefs.GetInt("Mode");
        GameHistory.getInstance().OnGameStart();



        // NORMAL shows the three life crosses and hides the timer. Other modes do the opposite.
        if (CurrentMode == GameMode.NORMAL)
        {
            LifeCrosses[0].renderer.enabled = true;
            LifeCrosses[1].renderer.enabled = true;
            LifeCrosses[2].renderer.enabled = true;

            GuiTimer.renderer.enabled = false;

        }
        else
        {
            GuiTimer.renderer.enabled = true;
            LifeCrosses[0].renderer.enabled = false;
            LifeCrosses[1].renderer.enabled = false;
            LifeCrosses[2].renderer.enabled = false;
        }
        if (CurrentMode == GameMode.TIME)
        {
            Instantiate(Obstacle, Obstacle.transform.position, Obstacle.transform.rotation);
        }
        // Reads the stored best score directly, using the saved "Mode" value in the key.
        GuiBestScore.text = PlayerPrefs.GetFloat("HighScore"+ PlayerPrefs.GetInt("Mode")).ToString();
        // Picks the throw table by mode. Any mode other than NORMAL and TIME uses
        // SequenceForBombAndTime.
        if(CurrentMode==GameMode.NORMAL)
        {
            Thrower.sequence = Thrower.SequenceForLifeAndBomb;
        }
        else if (CurrentMode == GameMode.TIME)
        {
            Thrower.sequence = Thrower.SequenceForTime;
        }
        else
        {
            Thrower.sequence = Thrower.SequenceForBombAndTime;
        }

    }

    /// <summary>
    /// Spawns a text copy, keeps it within x -18..11 and y -4..8, grows it from 0.05 to 0.22 with a
    /// shake over 0.2 s, and destroys it after 1 s.
    /// </summary>
    public void ShowToolTip(GameObject TextMeshElement, string text, Vector3 ShowingPosition)
    {
        GameObject ToolTipObject = (GameObject)Instantiate(TextMeshElement, ShowingPosition, Quaternion.identity);
        ToolTipObject.transform.position = new Vector3(Mathf.Clamp(ToolTipObject.transform.position.x,-18f,11f), 
            Mathf.Clamp(ToolTipObject.transform.position.y,-4,8), ToolTipObject.transform.position.z);
        TextMesh txt = ToolTipObject.transform.GetComponent<TextMesh>();

        txt.text = text;
        ToolTipObject.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        Destroy(ToolTipObject, 1f);
        iTween.ScaleTo(ToolTipObject, iTween.Hash("time", 0.2f, "scale", new Vector3(0.22f, 0.22f, 0.22f), "easeType", iTween.EaseType.easeInOutBack));
        iTween.ShakePosition(ToolTipObject, iTween.Hash("time", 0.2f, "amount", new Vector3(2, 2, 2), "easeType", iTween.EaseType.easeInOutBack));

    }

    /// <summary>
    /// Slices are ignored once the game is over.
    /// </summary>
    private void SliceSensorCollision(GameObject CollideWith)
    {
        if (CurrentScreen != ScreenList.GAMEPLAY)
        {
            return;
        }
        // Hitting an obstacle costs 120 points, but the score never drops below 0, so 80 becomes
        // 0. Repeat hits within VibrateInterval (0.2 s) are ignored.
        if (CollideWith.tag == "Obstacle" && Time.time > NextVibrateTime)
        {
            getInstance().AudioEffects[4].audio.Play();
            iTween.ShakePosition(this.gameObject, iTween.Hash("time", 0.2f, "amount", new Vector3(2, 2, 2), "easeType", iTween.EaseType.easeInOutBack));
            GameHistory.getInstance().CurrentScore = Mathf.Clamp(GameHistory.getInstance().CurrentScore - 120,0,float.MaxValue);
            NextVibrateTime = Time.time + VibrateInterval;
            ShowToolTip(ToolTip3DTextRed, "-120", CollideWith.transform.position);
        }
        Throwable DestroyedObject = CollideWith.GetComponent<Throwable>();
        // Objects without a Throwable, such as obstacles, stop here.
        if (DestroyedObject == null)
            return;



        GameObject ShortHitEffectObject = (GameObject)Instantiate(ShortHitEffect, CollideWith.transform.position, Quaternion.identity);
        Destroy(ShortHitEffectObject, 1f);

        GameObject LightEffectObject = (GameObject)Instantiate(FullScreenLightEffect, CollideWith.transform.position, Quaternion.identity);
        Destroy(LightEffectObject, 1f);

        foreach (int EffectIndex in CollideWith.GetComponent<Throwable>().MyDestoryEffects)
        {
            Instantiate(Effects[EffectIndex], CollideWith.transform.position, Quaternion.identity);
        }
        getInstance().AudioEffects[CollideWith.GetComponent<Throwable>().MyDestoryAudio].audio.Play();
        // Unity destroys the object at the end of the frame, so DestroyedObject's fields can still
        // be read below.
        Destroy(CollideWith);
        // A bomb slows time to 0.4 and ends the game.
        if (DestroyedObject.isBomb)
        {
            CurrentScreen = ScreenList.GAME_OVER;
            Time.timeScale = 0.4f;
            

            getInstance().TriggerGameOver();
            
        }
        else
        {
            GameHistory.getInstance().CurrentScore += DestroyedObject.Score;
            CheckForCombo(DestroyedObject.transform.position);
            if (DestroyedObject.IsSnowItem)
            {

                // Snow slows time to 0.4 for 4 scaled seconds, which is 10 real seconds. The next
                // snow effect cannot start within the following 4 s.
                if (Time.time > NextSnowFullScreenTime)
                {
                    GameObject SnowFullScreenObject = (GameObject)Instantiate(SnowFullScreen, SnowFullScreen.transform.position, SnowFullScreen.transform.rotation);
                    Destroy(SnowFullScreenObject, 4f);
                    Time.timeScale = 0.4f;
                    StartCoroutine(GoBackToOriginalTimeScale(4f));
                    NextSnowFullScreenTime = Time.time + 4f;
                }

            }
            else if (DestroyedObject.isTimeItem)
            {
                // Moves the time-mode deadline 5 s later.
                GameHistory.getInstance().GameOverTime += 5;
                ShowToolTip(ToolTip3DText, "+5\nTime", CollideWith.transform.position);
            }
        }
    }
    IEnumerator GoBackToOriginalTimeScale(float t)
    {
        yield return new WaitForSeconds(t);
        Time.timeScale = OriginalTimeScaleValue;
    }
    // Use this for initialization
    void Start()
    {

        // The first throw comes after half an interval, which is 0.5 s.
        NextThrowTime = Time.time + ThrowInterval / 2;
        NextVibrateTime = Time.time + VibrateInterval;



        Fader.getInstance().FadeOut();

        getInstance().GameStart();
    }

    /// <summary>
    /// Fires every upward thrower at once.
    /// </summary>
    void ThrowCombo()
    {
        foreach (Thrower T in Throwers_UP)
        {
            T.ThrowElements();
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(LoadScene("Main Menu Scene"));
        }
        // Only modes other than NORMAL have a countdown. Reaching the deadline ends the game.
        if (CurrentScreen == ScreenList.GAMEPLAY && CurrentMode != GameMode.NORMAL)
        {
            if (Time.time > GameHistory.getInstance().GameOverTime)
            {
                TimeUpAudio.audio.Play();
                TriggerGameOver();

            }
            else
            {
                // Rounded up, so 0.2 s left still shows "00:01".
                GuiTimer.text = TimeSpan.FromSeconds(Mathf.CeilToInt(GameHistory.getInstance().GameOverTime - Time.time)).ToString(@"mm\:ss");
            }
        }
        GuiScore.text = GameHistory.getInstance().CurrentScore.ToString();


        if (Time.time > NextThrowTime)
        {
            // Starting from 1, the interval reaches its 0.2 floor after 67 throws.
            ThrowInterval -= 0.012f;
            ThrowInterval = Mathf.Clamp(ThrowInterval, 0.2f, 1f);
            // The delay comes from column 10 of the current sequence row. A value of 2 with an
            // interval of 0.5 waits 3 s.
            NextThrowTime = Time.time + Thrower.sequence[getInstance().currentBatchNumber,10] * 3 * ThrowInterval;

            // Round-robin over the throwers. NORMAL uses only the upward list, and the modulo
            // wraps the index back to 0.
            if (CurrentMode == GameMode.NORMAL)
            {
                Throwers_UP[CurrentActiveThrowerIndex].ThrowElements();
                CurrentActiveThrowerIndex++;
                CurrentActiveThrowerIndex = CurrentActiveThrowerIndex % Throwers_UP.Count;
            }
            else
            {
                Throwers_ALL[CurrentActiveThrowerIndex].ThrowElements();
                CurrentActiveThrowerIndex++;
                CurrentActiveThrowerIndex = CurrentActiveThrowerIndex % Throwers_ALL.Count;
            }

        }
    }
}
