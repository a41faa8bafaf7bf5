/*
 * Runs survival-mode waves and keeps per-level best scores. Each frame Update counts objects
 * tagged Enemy and, once none remain, waits GraceTime seconds before StartWave spawns the next
 * group at randomly chosen tagged spawn points and advances CurrentWave. Meanwhile the
 * SelectedLevel coroutine, started from Start, compares the current score and wave with the stored
 * bests for the opened level every frame and writes any new best to PlayerPrefs. The Text fields
 * found in Start show the score and wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SurvivalModeRules : MonoBehaviour
{
    public enum Level { one, two, three }
    public Level CurrentLevelOpened = Level.one;

    public GameObject[] EnemyCount;
    public GameObject[] ShooterEnemies;
    public GameObject[] LeechEnemies;
    public GameObject[] KamikazeEnemies;
    public GameObject[] BossEnemies;
    public GameObject ShooterEnemy;
    public GameObject LeechEnemy;
    public GameObject KamikazeEnemy;
    public GameObject BossEnemy;

    public float GraceTime;
    private float SupportTime;
    /// <summary>
    /// Static, so the wave and score counters are shared by every instance and outlive it; Start
    /// resets both to 0. This class only resets and reads CurrentScore.
    /// </summary>
    public static int CurrentWave;
    public static int CurrentScore;
    public static int MaxWave;
    public static int MaxScore;

    private Text ScoreDisplay;
    private Text WaveDisplay;

    public Object WaveStartSound;


    // Use this for initialization
    void Start()
    {
        ShooterEnemies = GameObject.FindGameObjectsWithTag("ShooterEnemySpawn");
        LeechEnemies = GameObject.FindGameObjectsWithTag("LeechEnemySpawn");
        KamikazeEnemies = GameObject.FindGameObjectsWithTag("KamikazeEnemySpawn");
        BossEnemies = GameObject.FindGameObjectsWithTag("BossEnemySpawn");
        GetComponent<AudioSource>().clip = WaveStartSound as AudioClip;

        // The lookup path requires a Panel child with Score/ScoreCount and Waves/WaveCount
        // children holding Text components; Update writes to both every frame.
        ScoreDisplay = transform.FindChild("Panel").FindChild("Score").FindChild("ScoreCount").GetComponent<Text>();
        WaveDisplay = transform.FindChild("Panel").FindChild("Waves").FindChild("WaveCount").GetComponent<Text>();

        CurrentWave = 0;
        CurrentScore = 0;

        StartCoroutine("SelectedLevel");
    }

    // Update is called once per frame
    void Update()
    {
        EnemyCount = GameObject.FindGameObjectsWithTag("Enemy");

        // SupportTime starts at 0, so the first wave starts on the first frame with no enemies.
        // Later, with GraceTime 5, the next wave starts 5 seconds after the last Enemy-tagged
        // object is gone; the timer only runs while the count is zero.
        if (EnemyCount.Length == 0)
        {
            if (SupportTime > 0)
            {
                SupportTime -= Time.deltaTime;
            }

            if (SupportTime < 0)
            {
                SupportTime = 0;
            }

            if (SupportTime == 0)
            {
                StartWave();
                SupportTime = GraceTime;
            }
        }

        ScoreDisplay.text = CurrentScore.ToString();
        WaveDisplay.text = CurrentWave.ToString();
    }

    void StartWave()
    {
        CurrentWave++;
        GetComponent<AudioSource>().Play();
        // Waves 1–2 spawn 18 leeches, waves 3–4 spawn 16 leeches and 4 shooters, and wave 5 onward
        // spawns 10 leeches and 6 shooters. Every spawn takes its rotation from a random shooter
        // spawn point, leeches included.
        if (CurrentWave < 3)
        {
            for (int i = 0; i < 18; i++)
            {   
                //Spawns 18 enemies by calling them
                Instantiate(LeechEnemy, LeechEnemies[Random.Range(0, LeechEnemies.Length)].transform.position, ShooterEnemies[Random.Range(0, ShooterEnemies.Length)].transform.rotation);
            }
        }

        if (CurrentWave >= 3 & CurrentWave < 5)
        {
            for (int i = 0; i < 16; i++)
            {
                //Spawns 16 Leech enemies by calling them 
                Instantiate(LeechEnemy, LeechEnemies[Random.Range(0, LeechEnemies.Length)].transform.position, ShooterEnemies[Random.Range(0, ShooterEnemies.Length)].transform.rotation);
            }
            for (int i = 0; i < 4; i++)
            {
                //Spawns 4 Shooter Enemies by calling them
                Instantiate(ShooterEnemy, ShooterEnemies[Random.Range(0, ShooterEnemies.Length)].transform.position, ShooterEnemies[Random.Range(0, ShooterEnemies.Length)].transform.rotation);
            }
        }

        if (CurrentWave >= 5)
        {
            for (int i = 0; i < 10; i++)
            {
                //Spawns 10 Leech Enemies by calling them
                Instantiate(LeechEnemy, LeechEnemies[Random.Range(0, LeechEnemies.Length)].transform.position, ShooterEnemies[Random.Range(0,ShooterEnemies.Length)].transform.rotation);
            }
            for (int i = 0; i < 6; i++)
            {
                //Spawns 6 Shooter Enemies by calling them
                Instantiate(ShooterEnemy, ShooterEnemies[Random.Range(0, ShooterEnemies.Length)].transform.position, ShooterEnemies[Random.Range(0, ShooterEnemies.Length)].transform.rotation);
            }
        }
    }

    /// <summary>
    /// Runs for the object's lifetime, calling the handler for CurrentLevelOpened once per frame;
    /// only the three enum values are handled.
    /// </summary>
    IEnumerator SelectedLevel()
    {
        for (; ; )
        {
            switch (CurrentLevelOpened)
            {
                case Level.one:
                    LevelOne();
                    break;
                case Level.two:
                    LevelTwo();
                    break;
                case Level.three:
                    LevelThree();
                    break;
            }
            yield return null;
        }
    }

    void LevelOne()
    {
        // A missing key reads as 0, so the first run's score and wave become the stored bests as
        // soon as they exceed 0.
        MaxScore = PlayerPrefs.GetInt("Survival_1_MaxScore");
        MaxWave = PlayerPrefs.GetInt("Survival_1_MaxWave");

        if (CurrentScore > MaxScore)
        {
            MaxScore = CurrentScore;
            PlayerPrefs.SetInt("Survival_1_MaxScore", MaxScore);
        }

        if (CurrentWave > MaxWave)
        {
            MaxWave = CurrentWave;
            PlayerPrefs.SetInt("Survival_1_MaxWave", MaxWave);
        }
        // Save runs every frame whether or not a best changed.
        PlayerPrefs.Save();
    }

    void LevelTwo()
    {
        // Same comparison as LevelOne under the Survival_2 keys.
        MaxScore = PlayerPrefs.GetInt("Survival_2_MaxScore");
        MaxWave = PlayerPrefs.GetInt("Survival_2_MaxWave");

        if (CurrentScore > MaxScore)
        {
            MaxScore = CurrentScore;
            PlayerPrefs.SetInt("Survival_2_MaxScore", MaxScore);
        }

        if (CurrentWave > MaxWave)
        {
            MaxWave = CurrentWave;
            PlayerPrefs.SetInt("Survival_2_MaxWave", MaxWave);
        }
        PlayerPrefs.Save();
    }

    void LevelThree()
    {
        // Same comparison under the Survival_3 keys.
        MaxScore = PlayerPrefs.GetInt("Survival_3_MaxScore");
        MaxWave = PlayerPrefs.GetInt("Survival_3_MaxWave");

        if (CurrentScore > MaxScore)
        {
            MaxScore = CurrentScore;
            PlayerPrefs.SetInt("Survival_3_MaxScore", MaxScore);
        }

        if (CurrentWave > MaxWave)
        {
            MaxWave = CurrentWave;
            PlayerPrefs.SetInt("Survival_3_MaxWave", MaxWave);
        }
        PlayerPrefs.Save();
    }
}
