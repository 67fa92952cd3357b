/*
 * Runs a repeating round timer and shows the time left and the score in a UI Text. When a round
 * ends it plays a sound, advances m_Turn and raises the static OnLevelUpEvent. The score grows by
 * one for each enemy death reported through EnemyBehavior.OnDeathEvent with score set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
    public float m_InitialTimeToNext = 30f;
    public float m_TimeDecrease = .5f;
    public float m_MinTime = 20;

    public int m_Turn = 0;

    public int m_Score = 0;

    /// <summary>
    /// A sentinel value: the first Update replaces it with m_InitialTimeToNext and raises
    /// OnLevelUpEvent for turn 0.
    /// </summary>
    public float m_TimeLeft = -1337f;

    public delegate void OnLevelUpDelegate(int level);
    public static OnLevelUpDelegate OnLevelUpEvent;

    public AudioSource CountDownSound;
    public AudioSource Music;
    public GameObject TimerText;

    void Awake()
    {
        // The static event would keep a destroyed Countdown alive, so OnDestroy removes this.
        EnemyBehavior.OnDeathEvent += AddScore;
    }

    void OnDestroy()
    {
        EnemyBehavior.OnDeathEvent -= AddScore;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_TimeLeft == -1337f)
        {
            m_TimeLeft = m_InitialTimeToNext;

            OnLevelUpEvent(0);
        }

        if (m_TimeLeft > 0)
        {
            m_TimeLeft -= Time.deltaTime;


            if (m_TimeLeft < 0)
            {
                if (CountDownSound)
                {
                    CountDownSound.Play();
                }
                
                m_Turn++;

                // Each round is shortened by m_TimeDecrease per turn, rounded up and held at
                // m_MinTime or above. With 30, 0.5 and 20, turn 3 gives ceil(28.5)=29, and turn 25
                // gives ceil(17.5)=18, which is raised to 20.
                m_TimeLeft = Mathf.Max(Mathf.Ceil(m_InitialTimeToNext - (m_Turn*m_TimeDecrease)), m_MinTime);

                OnLevelUpEvent(m_Turn);
            }
        }

        float secs = Mathf.Floor(m_TimeLeft);
        // Hundredths of the remaining second: 12.345 gives secs 12 and mils 34, shown as 12:34.
        float mils = (int) ((m_TimeLeft - secs)*100)%100;

        if (TimerText)
        {
            TimerText.GetComponent<Text>().text = string.Format("{0:00}:{1:00}" +
                         "\nScore:{2}", secs, mils, m_Score);
        }
    }

    void ResumeMusic()
    {
        if (Music)
        {
            Music.volume = 1;
        }
    }

    public void AddScore(bool score)
    {
        if (score)
        {
            m_Score++;
        }
    }
}
