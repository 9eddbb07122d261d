/*
 * Holds the current score, the high score and the time-mode deadline for one game, and saves each
 * score to PlayerPrefs under a key ending in the integer value of GameModel's CurrentMode. For
 * example, mode 1 uses "CurrentScore1". Each score is loaded the first time it is read and then
 * cached, and every write goes to PlayerPrefs at once. GameModel resets these values through
 * OnGameStart, adds to the score and extends the deadline.
 */
using UnityEngine;

public class GameHistory : MonoBehaviour
{

    /// <summary>
    /// -1 means not yet loaded from PlayerPrefs.
    /// </summary>
    private float m_CurrentScore = -1;
    private float m_Vault = -1;
    private float m_HighScore = -1;
    bool HasBrokenRecord;
    static GameHistory uniqueInstance;
    /// <summary>
    /// Holds a game length in seconds until OnGameStart turns it into an absolute Time.time
    /// deadline.
    /// </summary>
    public float GameOverTime = 30;
    public GUIText ScoreBoard;
    public GameObject Text3dFlyupMessageBox;
    public GUIText CoinBoard;
    public int MissedCounter;
    public static GameHistory getInstance()
    {
        if (!uniqueInstance)
        {
            uniqueInstance = FindObjectOfType(typeof(GameHistory)) as GameHistory;
            if (!uniqueInstance)
            {
                GameObject g = new GameObject();
                g.name = "Main Camera";
                uniqueInstance = g.AddComponent(typeof(GameHistory)) as GameHistory;

            }

        }
        return uniqueInstance;
    }

    public float CurrentScore
    {
        get
        {
            // A missing key reads as 0 from PlayerPrefs.GetFloat.
            if (m_CurrentScore == -1)
            {
                m_CurrentScore = PlayerPrefs.GetFloat("CurrentScore" + ((int)GameModel.getInstance().CurrentMode).ToString());
                return m_CurrentScore;
            }
            else
                return m_CurrentScore;
        }
        set
        {
            PlayerPrefs.SetFloat("CurrentScore" + ((int)GameModel.getInstance().CurrentMode).ToString(), value);
            m_CurrentScore = value;
        }
    }
    public float HighScore
    {
        get
        {
            
                if (m_HighScore == -1)
                {
                    m_HighScore = PlayerPrefs.GetFloat("HighScore" + ((int)GameModel.getInstance().CurrentMode).ToString());
                    return m_HighScore;
                }
                else
                    return m_HighScore;
           
        }
        set
        {

            // Reads HighScore through the getter, so the stored value is loaded before the
            // comparison. If 500 is stored, setting 450 is ignored and setting 600 saves 600.
            if (value > HighScore)
            {
                PlayerPrefs.SetFloat("HighScore" + ((int)GameModel.getInstance().CurrentMode).ToString(), value);
                m_HighScore = value;
                print(m_HighScore + "   " + PlayerPrefs.GetFloat("HighScore" + PlayerPrefs.GetInt("Mode")).ToString());
            }
        }
    }

    public void OnGameStart()
    {
        // Turns the duration into a deadline. A start at Time.time 2.5 with the default 30 gives
        // 32.5.
        GameOverTime += Time.time;

        MissedCounter = 0;
        // Also writes 0 to PlayerPrefs for the current mode.
        CurrentScore = 0;
        HasBrokenRecord = false;



    }

}
