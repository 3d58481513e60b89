/*
 * Routes game-flow events to CarGame. On Awake it loads the stored car health and gun powers
 * through DataService, then refreshes the menu's upgrade bars and prices. Play, restart and quit
 * clear the in-game cars before starting or quitting.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public MainMenuScreen mainMenuScreen;
	public CarGame carGame;

	private void Awake() {
		ProcessDatabase();
		mainMenuScreen.UpdateUpgradeBars();
		mainMenuScreen.UpdateUpgradePrices();
	}

	void ProcessDatabase()
	{
		DataService.LoadCarHealthPower();
		DataService.LoadCarFrontGunPower();
		DataService.LoadCarSideGunPower();
	}

	public void PlayGame()
	{
		carGame.DestroyInGameCars();
		carGame.Play();
	}
	
	public void LevelWin()
	{
		carGame.DestroyInGameCars();
	}

	public void RestartGame()
	{
		carGame.DestroyInGameCars();
		carGame.Play();
	}

	public void LoseGame()
	{
		
	}
	
	public void RestartGameAfterLose()
	{
		// After a loss the cars are removed with an explosion, unlike the plain removal used by
		// the other restarts.
		carGame.DestroyInGameCarWithExplosion();
		carGame.Play();
	}

	public void ReviveGameAfterLose()
	{
		carGame.ReviveGame();
	}

	public void QuitGame()
	{
		carGame.DestroyInGameCars();
		carGame.QuitGame();
	}
}
