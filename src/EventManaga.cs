/*
 * Static event hub connecting the UI to game objects. Buttons call ButtonPressed with their ID,
 * and scripts such as Bowman subscribe to the events in OnEnable and unsubscribe in OnDisable.
 * Each static method raises its event only when at least one handler is subscribed, so calling it
 * with no listeners does nothing. Because the events are static, handlers stay registered until
 * they are removed explicitly.
 */
using UnityEngine;

public class EventManaga : MonoBehaviour {

	public delegate void ButtonPressedHandler(Button.eButtonID ID);
	public delegate void PlayButtonHandler();
	public delegate void PauseButtonHandler();
	public delegate void ResumeButtonHandler();
	public delegate void NewGameButtonHandler();
	public delegate void MainMenuButtonHandler();
	public delegate void ExitSummaryButtonHandler();
	public delegate void ExitObjectivesDoneButtonHandler();
	public delegate void GameOverHandler();

	public static event ButtonPressedHandler onButtonPressed;
	public static event PlayButtonHandler onPlayButton;
	public static event PauseButtonHandler onPauseButton;
	public static event ResumeButtonHandler onResumeButton;
	public static event NewGameButtonHandler onNewGameButton;
	public static event MainMenuButtonHandler onMainMenuButton;
	public static event ExitSummaryButtonHandler onExitSummaryButton;
	public static event ExitObjectivesDoneButtonHandler onExitObjectivesDone;
	public static event GameOverHandler onGameOver;

	/// <summary>
	/// Calls every subscribed handler in order with the pressed button's ID.
	/// </summary>
	public static void ButtonPressed(Button.eButtonID ID)
	{
		if(onButtonPressed != null)
		{
			onButtonPressed(ID);
		}
	}

	public static void PlayButtonPressed()
	{
		if(onPlayButton != null)
		{
			onPlayButton();
		}
	}

	public static void PauseButtonPressed()
	{
		if(onPauseButton != null)
		{
			onPauseButton();
		}
	}

	public static void ResumeButtonPressed()
	{
		if(onResumeButton!= null)
		{
			onResumeButton();
		}
	}

	public static void NewGameButtonPressed()
	{
		if(onNewGameButton != null)
		{
			onNewGameButton();
		}
	}

	public static void MainMenuButtonPressed()
	{
		if(onMainMenuButton != null)
		{
			onMainMenuButton();
		}
	}

	public static void ExitSummaryButtonPressed()
	{
		if(onExitSummaryButton != null)
		{
			onExitSummaryButton();
		}
	}

	/// <summary>
	/// Raises onExitObjectivesDone. The method name differs slightly from the event's name.
	/// </summary>
	public static void ExitObjectiveDoneButtonPressed()
	{
		if(onExitObjectivesDone != null)
		{
			onExitObjectivesDone();
		}
	}

	public static void GameOver()
	{
		if(onGameOver!= null)
		{
			onGameOver();
		}
	}

}
