/*
 * Builds the tile grid at startup in batches. It first creates GridRows empty row objects stepping
 * down from firstTile. It fills up to 10 of them at once, then repeating SetColomObject calls fill
 * 10 more each time. The last batch sets player bounds and hides the loading panel. PlayClick
 * later calls SetGameData, which sets the container's bounds, initialises every tile and places
 * the player in the middle column above row 0.
 */
using UnityEngine;

public class NewGridSpawner : MonoBehaviour {

	public static NewGridSpawner instance;

	public NewGridTile firstTile;
	public NewGridRowContainer gridRowsContainer;

	public GameObject playerObj;
	public GameObject prefabObj;
	public GameObject mainPanelObj;
	public GameObject upperCollider;
	public GameObject loadingPanelObject;
	public GameObject loadObjectForGamePlay;
	public GameObject bgTile;

	public Material bgMat;
	public int GridRows = 5;
	public int GridCollumns = 5;

	public float gridTileDistanceOffset = 1f;

	/// <summary>
	/// Running tile number in row order, so a tile's index is row*GridCollumns+column.
	/// </summary>
	int totalIndex;
	/// <summary>
	/// Rows filled so far; shared by the first pass and every batch, and never reset.
	/// </summary>
	int rowCount;
	int limit;

	public static float playerXpos;
	public static float playerYpos;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		SpawnGridByDuplicatingFirstTile ();
	}

	public void PlayClick ()
	{
		mainPanelObj.SetActive (false);
		loadObjectForGamePlay.SetActive (true);
		MineData.instance.GameStartAndLoad ();
		PlayerData.instance.NewGameData ();
		SetGameData ();
	}

	public void SpawnGridByDuplicatingFirstTile ()
	{
		CreateRowsByFirstElement ();
		CreateTileElementsFromRows ();

		BGTileScale ();
		firstTile.gameObject.SetActive (false);
	}

	void CreateRowsByFirstElement ()
	{
		Vector3 StartPos = firstTile.transform.position;
		gridRowsContainer.SetGridRow (GridRows);

		for (int i = 0; i < GridRows; i++) {

			GameObject clone = new GameObject ();

			clone.transform.position = StartPos;

			gridRowsContainer.gridRows [i] = clone.AddComponent<NewGridRow> ();

			// Y falls per row, so row 0 is the top.
			StartPos.y -= gridTileDistanceOffset;

			clone.name = "Row_" + i;
			clone.transform.parent = gridRowsContainer.transform;
		}
	}

	void CreateTileElementsFromRows ()
	{
		totalIndex = 0;

		for (int i = 0; i < Mathf.Min (10, GridRows); i ++) {
			gridRowsContainer.gridRows [i].SetTileColum (GridCollumns);

			Vector3 StartPos = gridRowsContainer.gridRows [i].transform.position;

			for (int j = 0; j < GridCollumns; j++) {

				GameObject gridTile = Instantiate (prefabObj, StartPos, Quaternion.identity);

				NewGridTile t = gridTile.GetComponent<NewGridTile> ();
				t.SetIndexes (j, i);
				t.tileIndex = totalIndex;

				gridRowsContainer.gridRows [i].tiles [j] = t;

				StartPos.x += gridTileDistanceOffset;

				gridTile.transform.parent = gridRowsContainer.gridRows [i].transform;
				totalIndex++;
			}

			rowCount++;
		}

		// First batch after 0.3 s, then every 0.15 s.
		InvokeRepeating ("SetColomObject", 0.3f, 0.15f);
	}

	void SetColomObject ()
	{
		// remainingRows is the number of rows still to build. Below ten, this is the final batch:
		// it builds the remainder, stops repeating and hides the loading panel.
		int remainingRows = GridRows - rowCount;

		// For example, with 25 rows, 10 rows are built first. The next call sees 15 remaining and
		// builds rows 10 to 19. The call after that sees 5 and builds rows 20 to 24 as the final
		// batch. With 10 rows or fewer, the first call is final and builds nothing.
		if (remainingRows < 10) {
			PlayerMovement.instance.BoundrySet ();

			CancelInvoke ("SetColomObject");
			limit = rowCount + remainingRows;

			loadingPanelObject.SetActive (false);

			// PlayerPrefs returns 0 for a missing key, so the message shows only until the key is
			// set.
			if (PlayerPrefs.GetInt ("LoginMessage") == 0) {
				PlayerPrefs.SetInt ("LoginMessage", 1);
				GuiManage.instance.ShowLoginMessage ();
			}
		} else {
			limit = rowCount + 10;
		}

		for (int i = rowCount; i < limit; i ++) {
			gridRowsContainer.gridRows [i].SetTileColum (GridCollumns);

			Vector3 StartPos = gridRowsContainer.gridRows [i].transform.position;

			for (int j = 0; j < GridCollumns; j++) {

				GameObject gridTile = Instantiate (prefabObj, StartPos, Quaternion.identity);

				NewGridTile t = gridTile.GetComponent<NewGridTile> ();
				gridRowsContainer.gridRows [i].tiles [j] = t;
				t.SetIndexes (j, i);
				t.tileIndex = totalIndex;

				StartPos.x += gridTileDistanceOffset;
				gridTile.transform.parent = gridRowsContainer.gridRows [i].transform;
				totalIndex++;
			}

			rowCount++;
		}
	}

	void BGTileScale ()
	{
		// Example: 5 columns gives width 6.4 and x 2.55.
		float xScale = (GridCollumns * 1.28f);
		float yScale = (GridRows * 1.28f);
		bgTile.transform.localScale = new Vector3 (xScale, yScale, 1f);

		float xPos = ((xScale / 2f) - 0.65f);
		float yPos = ((yScale / 2f) - 0.5f);

		bgTile.transform.position = new Vector3 (xPos, -yPos, .5f);

		// The texture repeats once per tile.
		bgMat.mainTextureScale = new Vector2 (GridCollumns, GridRows);
	}

	public void SetGameData ()
	{
		// Runs before TileSet and any blast so the bounds match this grid.
		instance.gridRowsContainer.totalRowsAndColom (GridRows, GridCollumns);
	
		for (int i = 0; i < GridRows; i ++) {

			for (int j = 0; j < GridCollumns; j++) {

				gridRowsContainer.gridRows [i].tiles [j].TileSet ();
			}
		}

		PlayerSet ();
		Invoke ("DisableLoadingObj", 0.1f);

	}

	void PlayerSet ()
	{
		// GridCollumns / 2 is integer division, so 5 columns gives column 2.
		playerXpos = gridRowsContainer.gridRows [0].tiles [Mathf.RoundToInt (GridCollumns / 2)].transform.position.x;
		playerYpos = gridRowsContainer.transform.position.y + gridTileDistanceOffset;

		PlayerPositionSet ();

		GamePlayManage.isPlayGame = true;

		// This class never sets the key, so the popup follows every game setup while it stays 0.
		if (PlayerPrefs.GetInt ("GamePopShow") == 0) {
			Invoke ("ShowGeneralPopUp", 2f);
		}

		Input.multiTouchEnabled = true;

		Invoke ("DailyRewardShow", 1.8f);

		AudioManager.instance.GamePlaySound ();

	}
		
	public void PlayerPositionSet ()
	{
		playerObj.transform.position = new Vector3 (playerXpos, playerYpos, 0);
		upperCollider.transform.position = new Vector3 (playerObj.transform.position.x, upperCollider.transform.position.y, 0);

		PlayerMovement.instance.playerPosSet ();

		Invoke ("DisableLoadingObj", 1.75f);
	
	}

	void DisableLoadingObj ()
	{
		loadObjectForGamePlay.SetActive (false);
	}

	void ShowGeneralPopUp ()
	{
		GeneralMessagePopUp._instance.SkipBtnObj.SetActive (true);
		GeneralMessagePopUp.welcomeMessage = 0;
		GeneralMessagePopUp._instance.WelComeMessageShow ();
	}

	void DailyRewardShow ()
	{
		DailyRewardmanage._instance.DailyRewardSet ();
	}

}
