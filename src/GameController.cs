/*
 * Drives the match from the title screen through play, pause and victory by polling both players'
 * start and select buttons each frame. Start hides the game root and the five UI images, and the
 * first start press activates the game, shows the goal text and, 2.5 seconds later, enables both
 * players by message. Containers report a win through ShowVictory, which freezes the players and
 * sets isGameFinished, so the next start press resets containers and players. In between, start
 * toggles StopGame and RestartGame, which pause or resume by setting Time.timeScale to zero or
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	// Titlescreen
	private GameObject titleScreen;
	// Win screen
	private Image player1Wins;
	private Image player2Wins;
	private Image instructions;
	private Image pause;
	private Image goalText;
	// Win
	private bool isGameStarted;
	private bool isGameFinished;
	private bool isGameStopped = true;
	// Play
	private SoundsController soundsController;
	private GameObject TheWholeGame;
	
	// Use this for initialization
	void Start () {
		// Game
		TheWholeGame = GameObject.Find("Game");
		// The reference is taken before deactivating because GameObject.Find only returns active
		// objects, and the start press later reactivates the game through this field.
		TheWholeGame.SetActive(false);
		// Sound
		soundsController = GameObject.Find("SoundsController").GetComponent<SoundsController>();
		// Win screen
		player1Wins = GameObject.Find("Player1Wins").GetComponent<Image>();
		player2Wins = GameObject.Find("Player2Wins").GetComponent<Image>();
		instructions = GameObject.Find("Instructions").GetComponent<Image>();
		pause = GameObject.Find("Pause").GetComponent<Image>();
		goalText = GameObject.Find("GoalText").GetComponent<Image>();
		titleScreen = GameObject.Find("TitleScreen");
		player1Wins.enabled = false;
		player2Wins.enabled = false;
		instructions.enabled = false;
		pause.enabled = false;
		goalText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey("escape"))
			Application.Quit();

		if (isGameStarted ==false)
		{
			if ((Input.GetButtonDown("StartButton1")) || (Input.GetButtonDown("StartButton2")))
			{
				TheWholeGame.SetActive(true);
				isGameStarted = true;
				titleScreen.SetActive(false);
				instructions.enabled = false;
				soundsController.StopTitleMusic();
				goalText.enabled = true;
				// Players remain unable to act until KillGoalText runs, so nobody moves while the
				// goal text is shown.
				Invoke("KillGoalText", 2.5f);
				RestartGame();
			}
			// Select only swaps the title for the instructions and leaves isGameStarted false, so
			// a later start press still begins the game from there.
			if ((Input.GetButtonDown("SelectButton1")) || (Input.GetButtonDown("SelectButton2")))
			{
				titleScreen.SetActive(false);
				instructions.enabled = true;
			}
		}
		else if (isGameFinished)
		{
			if ((Input.GetButtonDown("StartButton1")) || (Input.GetButtonDown("StartButton2")))
			{
				ResetScene();
			}
		}
		else 
		{
			if ((Input.GetButtonDown("StartButton1")) || (Input.GetButtonDown("StartButton2")))
			{
				if (isGameStopped)
				{
					RestartGame();
				}
				else if (isGameFinished == false)
				{
					StopGame();
				}
			}
		}
	} // #Update

	void KillGoalText()
	{
		goalText.enabled = false;
		GameObject.Find("Player1").SendMessage("ActivatePlayer");
		GameObject.Find("Player2").SendMessage("ActivatePlayer");
	}
	void ShowVictory(string winner)
	{
		if (winner == "1")
		{
			player1Wins.enabled = true;
			soundsController.PlayVictorySound1();
		}
		else
		{
			player2Wins.enabled = true;
			soundsController.PlayVictorySound2();
		}
		GameObject.Find("Player1").SendMessage("DeactivatePlayer");
		GameObject.Find("Player2").SendMessage("DeactivatePlayer");
		isGameFinished = true;
	}

	void StopGame()
	{
		// With timeScale at zero, physics and scaled time freeze, but Update keeps running, so the
		// next start press can reach RestartGame.
		Time.timeScale = 0;
		isGameStopped = true;
		soundsController.StopBackgroundMusic();
		pause.enabled = true;
	}

	void RestartGame()
	{
		Time.timeScale = 1;
		isGameStopped = false;
		soundsController.PlayBackgroundMusic();
		pause.enabled = false;
		player1Wins.enabled = false;
		player2Wins.enabled = false;
	}

	void ResetScene()
	{
		// The containers are emptied and the players respawned, reactivated and unfrozen before
		// RestartGame hides the win images and restarts the music.
		GameObject.Find("FillArea1").SendMessage("Emptify");
		GameObject.Find("FillArea2").SendMessage("Emptify");
		GameObject.Find("Player1").SendMessage("Respawn");
		GameObject.Find("Player2").SendMessage("Respawn");
		GameObject.Find("Player1").SendMessage("ActivatePlayer");
		GameObject.Find("Player2").SendMessage("ActivatePlayer");
		GameObject.Find("Player1").SendMessage("RestartPlayer");
		GameObject.Find("Player2").SendMessage("RestartPlayer");
		isGameFinished = false;
		RestartGame();
	}
}
