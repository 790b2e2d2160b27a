/*
 * Runs a timed coin-collection round for the maze level picked by specialPowerManage.mazeLevelNo.
 * MazeStart resets the coin count, loads that level's time limit and starts the timer coroutine.
 * TotalCollectCoin awards 20 money for each coin. The round ends when the level's coin target is
 * reached or the timer runs out. Either way StopMazeGame restores the level's coins and tiles,
 * sends the player back, and hides the loading object two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MazeGridSpawner : MonoBehaviour {

	public static MazeGridSpawner _instance;

	public Text mazeTimerTxt;
	public NewGridRowContainer[] gridRowsContainer;
	public CoinsActive[] ttlCoinObj;

	public GameObject[] GridStartPos;

	public Vector2[] gridRowColValue;

	public int[] totalCoinCollect;
	public int[] totalTime;

	int mazePlayTimer;
	int gettotalCoin;

	public void Awake ()
	{
		_instance = this;
	}


	public void TotalCollectCoin ()
	{
		gettotalCoin ++;
		GuiManage.instance.AddMoney (20);

		// Equality fires once, and the timer is stopped first so it cannot also end the round.
		if (gettotalCoin == totalCoinCollect[specialPowerManage.mazeLevelNo]) {

			StopCoroutine ("MazeTimerCount");
			NewGridSpawner.instance.loadObjectForGamePlay.SetActive (true);
			StopMazeGame ();
		}
	}

	public void MazeStart ()
	{
		gettotalCoin = 0;
		mazePlayTimer = totalTime [specialPowerManage.mazeLevelNo];
		StartCoroutine ("MazeTimerCount");
	}

	/// <summary>
	/// Shows the time, waits a second, decrements, then ends or restarts itself by name. For
	/// example, 3 shows 3, 2 and 1, then ends.
	/// </summary>
	IEnumerator MazeTimerCount ()
	{
		mazeTimerTxt.text = "Time Left " + mazePlayTimer + " sec";
		yield return new WaitForSeconds (1f);
		mazePlayTimer --;
		if (mazePlayTimer <= 0) {
			StopCoroutine ("MazeTimerCount");
				NewGridSpawner.instance.loadObjectForGamePlay.SetActive (true);
				StopMazeGame ();
		} else {
			StartCoroutine ("MazeTimerCount");
		}
	}

	void StopMazeGame ()
	{
		ttlCoinObj [specialPowerManage.mazeLevelNo].ActiveAgain ();

		ActiveMazeTile ();
		mazeTimerTxt.text = string.Empty;
		SpecialPower._instance.PlayerBackFromMaze ();
		mazePlayTimer = 0;

		Invoke ("EndMazeGame", 2f);

	}

	void EndMazeGame ()
	{
		NewGridSpawner.instance.loadObjectForGamePlay.SetActive (false);
	}

	public void StopAllProcess ()
	{
		// StopMazeGame zeroes the timer, so this restore runs only while a round is still live.
		if (mazePlayTimer > 0) {
			ttlCoinObj [specialPowerManage.mazeLevelNo].ActiveAgain ();
			ActiveMazeTile ();
		}

		StopCoroutine ("MazeTimerCount");
		mazePlayTimer = 0;
		mazeTimerTxt.text = string.Empty;
	}

	void ActiveMazeTile ()
	{
		int rowCount = gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows.Count;
		for (int i = 0; i < rowCount; i++) {

			int colCount = gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows [i].tiles.Count;
			for (int j = 0; j < colCount; j++) {
				gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows [i].tiles [j].LoadMazeData ();
			}
		}
	}
}
