/*
 * Runs one experiment session as a wave-based shooter in which each trial plays a named sound clip
 * and then spawns hazards on the side that matches that clip. Start reads the participant and
 * condition from PlayerPrefs, opens the log file, resets the HUD and copies the trial list from
 * RandDemo. It then starts SpawnWaves, the coroutine that drives every trial. Other scripts call
 * AddScore and RemLives, which feed the bonus-life and game-over paths. Pausing goes through the
 * shared pause field: PauseGame sets it to 1, and the Space key in Update clears it through
 * changeLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System;

public class GameController : MonoBehaviour
{

	GameObject myPlayer;
	GameObject myBonus;
    GameObject bg1;
    GameObject bg2;
    GameObject bg3;
    GameObject bg4;
    GameObject bg5;
    GameObject bg6;
	/// <summary>
	/// Rises from 1 to 6 as trials 5, 10, 15, 20 and 25 finish, and picks both the background and
	/// the number of hazards per trial.
	/// </summary>
	public int levelOfDifficulty = 1;
    public GameObject[] hazards;
    public GameObject hazard;    
    public Vector3 spawnValues;
    public Vector3 spawnPosition;
    public int hazardCount;
    /// <summary>
    /// Number of times the trial clip plays before the hazards of that trial spawn.
    /// </summary>
    public int hindiRep;
    public float spawnWait;
    public float startWait;
    public float waveWait;
    public GUIText scoreText;
    public GUIText livesText;
    public GUIText gameOverText;
    public GUIText levelText;
    public GUIText lvlUp;
	public GUIText bonusText;

    /// <summary>
    /// Count of objects tagged "Enemy", refreshed only when getMyEnemies is called.
    /// </summary>
    public int myEnemies;
    public int lives;

    private bool gameOver;    
    /// <summary>
    /// While above 0, SpawnWaves waits at the top of its loop until Update sets it back to 0.
    /// </summary>
    public int pause;

    private int score;
	/// <summary>
	/// Points gained since the last bonus life, compared against threshold in AddScore.
	/// </summary>
	public int bscore;
	public int threshold = 200;

    public AudioClip[] myHindiSounds;
    public AudioSource myHindi;

    /// <summary>
    /// Index into AllTrials for the current trial, and the loop counter that SpawnWaves runs up to
    /// trials.
    /// </summary>
    public int trialNum = 0;
    public int trials = 30;
	public float game_start_time;
	public float trial_start_time;

	private GameController getHRanObject;

    public List<string> AllTrials = new List<string>();
    public string condition;
    public int mycond;
    public string participant;
    public string phoneme;
    public string mytmp;
    public bool sound_played;
	public string write_string = string.Empty;

	void Start ()
	{
		myPlayer = GameObject.FindWithTag("Player");
        
        bg1 = GameObject.FindWithTag("Background1");
		bg1.SetActive(true);

		bg2 = GameObject.FindWithTag("Background2");
		bg2.SetActive(false);

		bg3 = GameObject.FindWithTag("Background3");
		bg3.SetActive(false);
        
		bg4 = GameObject.FindWithTag("Background4");
		bg4.SetActive(false);

		bg5 = GameObject.FindWithTag("Background5");
		bg5.SetActive(false);

		bg6 = GameObject.FindWithTag("Background6");
		bg6.SetActive(false);

		myBonus = GameObject.FindWithTag("BonusLife");
		myBonus.SetActive(false);

		// "Conc" maps to mycond 2, which adds a centre cue hazard with each sound; "Pred" maps to
		// 1; any other value leaves mycond at 0.
		condition = PlayerPrefs.GetString("Condition");
		if (condition == "Conc")
		{
			Debug.Log("<color=magenta> Condition is... </color> " + condition);
			mycond = 2;
		} 
		else if (condition == "Pred")
		{
			Debug.Log("<color=magenta> Condition is... </color> " + condition);
			mycond = 1;
		}

		participant = PlayerPrefs.GetString("ParticipantID");
		// Must come after participant is read, because the log path is built from the participant
		// ID.
		CreateText();

        score = 0;
		bscore = 0;
		lives = 3;       
        gameOver = false;
        
        gameOverText.text = string.Empty;
        livesText.text = string.Empty;
        lvlUp.text = string.Empty;
		bonusText.text = string.Empty;
        levelText.text = "L e v e l :   1";

        UpdateScore();
        UpdateLives();

        myHindiSounds = Resources.LoadAll<AudioClip>("HindiSounds");
        myHindi = GetComponent<AudioSource>();

        // The coroutine runs only until its first wait here, which comes after the log header and
        // before any read of AllTrials, so the copy below finishes first.
        StartCoroutine(SpawnWaves());

        // The RandDemo component sits on the object tagged "GameController", and its shuffled name
        // list becomes this session's trial order.
        GameObject objTrial = GameObject.FindWithTag("GameController");
        int objTrials = objTrial.GetComponent<RandDemo>().AllGameTrials.Count;

        for (int c = 0; c < objTrials; c++)
        {
            String trial = objTrial.GetComponent<RandDemo>().AllGameTrials[c];
            AllTrials.Add(trial);
        }
	}

	void Update()
	{
		// GetKey is true every frame the key is held, so these checks repeat while a key stays
		// down.
		if (Input.GetKey("escape"))
		{
			Application.Quit();
		}
		// Space resumes only when the game is not over, and it redraws the current level's
		// background and label.
		if (Input.GetKey("space") && !gameOver)
		{
			pause = 0;
			changeLevel(levelOfDifficulty);
		}
		if (Input.GetKey(KeyCode.R))
		{
			// After game over, R reloads the "Start" scene.
			SceneManager.LoadScene("Start");
		}
	}

	IEnumerator SpawnWaves ()
    {
		write_string =  ("\nParticipant is " + participant+"\n");
		UpdateText(write_string);

		write_string = ("\nCondition is " + condition + "\n");
		UpdateText(write_string);

		game_start_time = Time.time;
		PlayerPrefs.SetString("date time", System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
		write_string = ("\n" + PlayerPrefs.GetString ("date time") + "\n");
		UpdateText(write_string);

		// The first trial begins after startWait seconds of game time.
		yield return new WaitForSeconds (startWait);

		while (trialNum < trials)
		{
			if (pause > 0)
            {
				yield return new WaitUntil(() => pause < 1); 
            }

			else if (pause < 1)
			{
                // The trial name is loaded as a clip from the HindiSounds folder under Resources.
                string mys = AllTrials[trialNum];
                myHindi.clip = (AudioClip)Resources.Load(Path.Combine("HindiSounds", mys));
                string mytmp = myHindi.clip.ToString();
				trial_start_time = Time.time;

				// Logs the trial number, the first 11 characters of the clip's text and the
				// current level.
				write_string = "\ntrial_num: " + trialNum + " hindi: " + mytmp.Substring(0, 11) + " LevelOfDif: " + levelOfDifficulty + "\n";
				UpdateText(write_string);

                while (sound_played == false)
                {
                    // Each play is followed by a wait of the clip length minus 0.8 s in real time,
                    // so a 1.2 s clip is replayed every 0.4 s.
                    for (int i = 0; i < hindiRep; i++)
                    {
                        myHindi.Play();
                        // Under the concurrent condition, each play also spawns a cue hazard at
                        // (0, 0, 14): hazards[5] for names containing "r", or hazards[6] for names
                        // containing "d".
                        if (mycond == 2)
                        {
                            Debug.Log("<color=red> *** Condition is concurrent");
                            if (mytmp.Contains("r"))
                            {
                                phoneme = "retro";
                                hazard = hazards[5];
                                spawnPosition = new Vector3(0, 0, 14);
                                Quaternion shotRotate = Quaternion.identity;
                                Instantiate(hazard, spawnPosition, shotRotate);
                            }

                            else if (mytmp.Contains("d"))
                            {
                                phoneme = "dental";
                                hazard = hazards[6];
                                spawnPosition = new Vector3(0, 0, 14);
                                Quaternion shotRotate = Quaternion.identity;
                                Instantiate(hazard, spawnPosition, shotRotate);
                            }
                        }

                        yield return new WaitForSecondsRealtime(myHindi.clip.length - 0.8f);
                    }

					yield return new WaitUntil(() => sound_played = true); 

				}
				

				// Each pass below spawns two hazards, so level 3 gives 6 passes and 12 hazards.
				hazardCount = (levelOfDifficulty * 2);

				for (int i = 0; i < hazardCount; i++)
				{
					// A name containing "r" takes this branch even if it also contains "d". The
					// integer Range excludes its upper bound, so x is -6, -5 or -4 here and 3, 4
					// or 5 on the "d" side.
					if (mytmp.Contains("r"))
					{
						phoneme = "retro";
						hazard = hazards[3];
						spawnPosition = new Vector3(UnityEngine.Random.Range(-6, -3), spawnValues.y, spawnValues.z);
						Quaternion spawnRotation = Quaternion.identity;
						Instantiate(hazard, spawnPosition, spawnRotation);
						// Started once per spawn pass; each loop waits while the clip plays, so
						// only one of them replays it at a time.
						StartCoroutine(PlayMySound());

						hazard = hazards[3];
						spawnPosition = new Vector3(UnityEngine.Random.Range(-6, -3), spawnValues.y, spawnValues.z);
						Quaternion spawnRotation2 = Quaternion.identity;
						Instantiate(hazard, spawnPosition, spawnRotation2);

						yield return new WaitForSecondsRealtime(spawnWait);
					}

					else if (mytmp.Contains("d"))
					{
						phoneme = "dental";
						hazard = hazards[4];
						spawnPosition = new Vector3(UnityEngine.Random.Range(3, 6), spawnValues.y, spawnValues.z);
						Quaternion spawnRotation = Quaternion.identity;
						Instantiate(hazard, spawnPosition, spawnRotation);
						StartCoroutine(PlayMySound());

						hazard = hazards[4];
						spawnPosition = new Vector3(UnityEngine.Random.Range(3, 6), spawnValues.y, spawnValues.z);
						Quaternion spawnRotation1 = Quaternion.identity;
						Instantiate(hazard, spawnPosition, spawnRotation1);

						yield return new WaitForSecondsRealtime(spawnWait);
					}
				}

				// The trial does not end until no objects tagged "Enemy" remain.
				getMyEnemies();
				while (myEnemies > 0)
				{
					getMyEnemies();
					yield return new WaitUntil(() => myEnemies < 1); 
				}

				// After waveWait, the sound flag is cleared so the next trial plays its clip
				// again.
				yield return new WaitForSecondsRealtime(waveWait);
                sound_played = false;
				trialNum += 1;

                // Trials 5, 10, 15, 20 and 25 raise the level and pause, and the next trial waits
                // for Space.
                if (trialNum == 5)
                {
                    levelOfDifficulty = 2;
                    PauseGame();
                }
                else if (trialNum == 10)
                {
                    levelOfDifficulty = 3;
                    PauseGame();
                }
                else if (trialNum == 15)
                {
                    levelOfDifficulty = 4;
                    PauseGame();
                }
                else if (trialNum == 20)
                {
                    levelOfDifficulty = 5;
                    PauseGame();
                }
                else if (trialNum == 25)
				{
					levelOfDifficulty = 6;
					PauseGame();
				}
			}
		}

		// Reached once trialNum equals trials, so GameOver shows the closing message.
		GameOver();

    }

	/// <summary>
	/// Waits for the current playback to end, then replays the trial clip for as long as any enemy
	/// remains.
	/// </summary>
	IEnumerator PlayMySound()
	{
		while (myHindi.isPlaying == true)
		{
			yield return null;
		}

		getMyEnemies();

		while (myEnemies > 0)
		{
			myHindi.Play();
			yield return new WaitForSecondsRealtime(myHindi.clip.length - 0.8f);
			getMyEnemies();
		}
	}

	/// <summary>
	/// Shows the bonus message for 1.5 s of real time, then hides the message and the bonus object
	/// that AddScore turned on.
	/// </summary>
	public IEnumerator showBonusLife()
	{
		bonusText.text = "B o n u s L i f e   !";
		yield return new WaitForSecondsRealtime(1.5F);
		bonusText.text = string.Empty;
		myBonus.SetActive(false);
	}

	public void getMyEnemies()
	{
		// The tag lookup scans the active scene each time it is called.
		myEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
	}

    /// <summary>
    /// Example: with a threshold of 200, a bscore that reaches 210 resets to 0, shows the bonus and
    /// calls RemLives(-1), which adds one life.
    /// </summary>
    public void AddScore (int newScoreValue)
	{
		score += newScoreValue;
		bscore += newScoreValue;
		if (bscore > threshold)
		{
			bscore = 0;
			myBonus.SetActive(true);
			RemLives(-1);
			StartCoroutine(showBonusLife());
		}
        UpdateScore();
	}

    void UpdateScore ()
	{
		scoreText.text = "Score:   " + score;
	}

	public void RemLives (int newLivesValue)
	{
		// A positive value removes lives and a negative value adds them.
		lives -= newLivesValue;
		UpdateLives();
	}

    void UpdateLives ()
	{
		livesText.text = "Lives:   " + lives;

        // Reaching 0 lives ends the game from here.
        if (lives < 1)
        {
            GameOver();
        }
	}

	/// <summary>
	/// The branch only picks the message. Both paths log the duration in minutes, so 90 s is logged
	/// as 1.5.
	/// </summary>
	public void GameOver ()
	{
        if (trialNum < trials)
        {
            gameOverText.text = "Game over!";
			float game_duration = (Time.time - game_start_time)/60;
			write_string = "\nTotal duration: "+ game_duration + "\nscore " + score + "\n";
			UpdateText(write_string);
        }
        else
        {
            gameOverText.text = "Thanks for playing!";
			float game_duration = (Time.time - game_start_time)/60;
			write_string = "\nTotal duration: "+ game_duration + "\nscore " + score + "\n";
			UpdateText(write_string);
        }

        gameOver = true;
		score = 0;
		// Lives are reset to 3 before UpdateLives runs again, so that call does not reach GameOver
		// a second time.
		lives = 3;

        UpdateLives();
        myPlayer.SetActive(false);
        // Because gameOver is already true, PauseGame shows the restart prompt rather than the
        // next-level prompt.
        PauseGame();
    }

	void CreateText()
	{
		// One file per participant ID in Application.dataPath, shared with UpdateText. The header
		// is written only when the file is new, and each start appends a login line.
		string path = Application.dataPath + "/" + participant + "Log.txt";

		//This is a text file log file
		if (!File.Exists(path))
		{
			File.WriteAllText(path, "Login log \n\n");
		}

		//Content to write in the text file
		string content = "Login date: " + System.DateTime.Now + "\n";

		//Add some text to it
		File.AppendAllText(path, content);
	}

	public void UpdateText(string write_string)
	{
		// Appends without a newline of its own, so every caller ends its text with "\n".
		string path = Application.dataPath + "/" + participant + "Log.txt";

		File.AppendAllText(path, write_string);
	}

	/// <summary>
	/// The parameter hides the field of the same name. It shows exactly one of the six backgrounds,
	/// and a value outside 1–6 only clears the texts and unpauses.
	/// </summary>
	void changeLevel(int levelOfDifficulty)
	{
		gameOver = false;
		gameOverText.text = string.Empty;
		lvlUp.text = string.Empty;
		pause = 0;
		myPlayer.SetActive(true);

		if (levelOfDifficulty == 1)
		{
			bg1.SetActive(true);
			bg2.SetActive(false);
			bg3.SetActive(false);
			bg4.SetActive(false);
			bg5.SetActive(false);
			bg6.SetActive(false);
			levelText.text = "L e v e l :   1";
		}

		else if (levelOfDifficulty == 2)
		{
			bg1.SetActive(false);
			bg2.SetActive(true);
			bg3.SetActive(false);
			bg4.SetActive(false);
			bg5.SetActive(false);
			bg6.SetActive(false);
			levelText.text = "L e v e l :   2";
		}

		else if (levelOfDifficulty == 3)
		{
			bg1.SetActive(false);
			bg2.SetActive(false);
			bg3.SetActive(true);
			bg4.SetActive(false);
			bg5.SetActive(false);
			bg6.SetActive(false);
			levelText.text = "L e v e l :   3";
		}

		else if (levelOfDifficulty == 4)
		{
			bg1.SetActive(false);
			bg2.SetActive(false);
			bg3.SetActive(false);
			bg4.SetActive(true);
			bg5.SetActive(false);
			bg6.SetActive(false);
			levelText.text = "L e v e l :   4";
		}

		else if (levelOfDifficulty == 5)
		{
			bg1.SetActive(false);
			bg2.SetActive(false);
			bg3.SetActive(false);
			bg4.SetActive(false);
			bg5.SetActive(true);
			bg6.SetActive(false);
			levelText.text = "L e v e l :   5";
		}

		else if (levelOfDifficulty == 6)
		{
			bg1.SetActive(false);
			bg2.SetActive(false);
			bg3.SetActive(false);
			bg4.SetActive(false);
			bg5.SetActive(false);
			bg6.SetActive(true);
			levelText.text = "L e v e l :   6";
		}

	}

	/// <summary>
	/// Hides the player and stops SpawnWaves at the top of its next loop pass until changeLevel
	/// clears pause.
	/// </summary>
	void PauseGame()
	{
		myPlayer.SetActive(false);
		pause = 1;
		if (gameOver)
		{
			lvlUp.text = "P r e s s   'R'   t o   R e s t a r t !";
		}
		else if (!gameOver)
		{
			lvlUp.text = "Press   'Space'   for   next   level!";
		}
	}

}
