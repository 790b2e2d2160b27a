/*
 * Holds a grid's rows and applies area effects to its tiles around a position: diamond blasts,
 * triangle reveals, four-tile laser lines and a square resource upgrade. totalRow and totalColom
 * are last valid indexes, and every per-tile helper skips coordinates outside 0 to those bounds.
 * The public blast methods store their range in the shared blastRange field before BlasTTile or
 * MazeTile read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewGridRowContainer : MonoBehaviour {

	public List<NewGridRow> gridRows;

	/// <summary>
	/// Last row and column index, not counts; set by totalRowsAndColom or overwritten by
	/// MazeBlastTiles.
	/// </summary>
	int totalRow;
	int totalColom;
	public static int RowIndex =3;
	int blastRange = 5;

	void Awake ()
	{
	}

	public void SetGridRow (int totalRow)
	{
		NewGridRow[] gridChilds = new NewGridRow[totalRow];
		gridRows = new List<NewGridRow> (gridChilds);
	}

	/// <summary>
	/// Case 1 covers rows row to row+range-1 and case 2 covers rows row to row-range+1; together
	/// they form a diamond. Each row at offset i spans columns within range-i-1 of colom. With
	/// range 3, offset 0 spans colom-2 to colom+2 and offset 2 only colom. The centre row is hit by
	/// both cases, and j=0 hits the centre column twice.
	/// </summary>
	void BlasTTile (int row, int colom, int playerMoveindex, int colorIndex, int blastTypeIndex)
	{
		switch (playerMoveindex) {

		case 1:

			for (int i = 0; i < blastRange; i++) {
				int length = blastRange - i;
				for (int j = 0; j < length; j++) {
					BlastShowColom ((row + i), colom - j, colorIndex, blastTypeIndex);
					BlastShowColom ((row + i), colom + j, colorIndex, blastTypeIndex);
				}
			}
			break;

		case 2:

			for (int i = 0; i < blastRange; i++) {
				int length = blastRange - i;
				for (int j = 0; j < length; j++) {
					BlastShowColom (row - i, colom - j, colorIndex, blastTypeIndex);
					BlastShowColom (row - i, colom + j, colorIndex, blastTypeIndex);
				}
			}
			break;
		}
	}

	void BlastShowColom (int row, int colomIndex, int tileClrIndex, int blastTypeNo)
	{
		// Inclusive upper bounds, since the totals are last indexes.
		if ((row >= 0) && (row <= totalRow) && (colomIndex >= 0) && (colomIndex <= totalColom)) {

			// Mine, fuel, gem and special-power tiles always get colour 1. Other tiles get the
			// requested colour, and colour 2 also calls TileValue.
			if (gridRows [row].tiles [colomIndex].isMine || gridRows [row].tiles [colomIndex].isFuel || 
				gridRows [row].tiles [colomIndex].isGem || gridRows [row].tiles [colomIndex].isSpecialPower) {

				gridRows [row].tiles [colomIndex].TileBlockBlast (1, blastTypeNo);
		
			} else {
				gridRows [row].tiles [colomIndex].TileBlockBlast (tileClrIndex, blastTypeNo);
				if (tileClrIndex == 2) {
					gridRows [row].tiles [colomIndex].TileValue ();
				}
			}
		}
	}

	public void SeimicBlast (int range, int colorIndex, int blastType)
	{
		blastRange = range;
		int row = PlayerMovement.instance.currentRow;
		int colom = PlayerMovement.instance.curentColom;

		for (int p = 1; p <= 2; p++) {
			BlasTTile (row, colom, p, colorIndex, blastType);
		}

		// blastRange is a field kept after the call, so it holds this widened value until the next
		// blast sets it.
		blastRange = range + 1;

		// The wider pass covers every tile of the first diamond again, plus one more ring, using
		// colour 1 and type 4.
		for (int p = 1; p <= 2; p++) {
			BlasTTile (row, colom, p, 1, 4);
		}
	}

	public void Pulse (int range, int colorIndex, int blastType)
	{
		blastRange = range;
		int row = PlayerMovement.instance.currentRow;
		int colom = PlayerMovement.instance.curentColom;

		for (int p = 1; p <= 2; p++) {
			BlasTTile (row, colom, p, colorIndex, blastType);
		}
	}

	/// <summary>
	/// Converts counts to last indexes, so 5 rows gives totalRow 4.
	/// </summary>
	public void totalRowsAndColom (int ttlRow, int ttlColom)
	{
		totalRow = ttlRow - 1;
		totalColom = ttlColom - 1;
	}


	/// <summary>
	/// Draws only the outline of a triangle pointing away from the player. With RowIndex 3, case 1
	/// hits (row, colom±3), (row+1, colom±2), (row+2, colom±1) and its tip (row+3, colom). Cases 2,
	/// 3 and 4 point toward +colom, -colom and -row.
	/// </summary>
	public void showTile (int row, int colom, int playerMoveindex)
	{
		switch (playerMoveindex) {

		case 1:

			ShowTileIndex ((row + RowIndex), colom);

			for (int j = 0; j < RowIndex; j++) {
				int blastHalfLength = RowIndex - j;
	

				ShowTileIndex ((row + j), (colom - blastHalfLength));
				ShowTileIndex ((row + j), (colom + blastHalfLength));
			}
			break;

		case 2:

			ShowTileIndex (row, (colom + RowIndex));

			for (int j = 0; j < RowIndex; j++) {
				int blastHalfLength = RowIndex - j;
				ShowTileIndex ((row - blastHalfLength), (colom + j));
				ShowTileIndex ((row + blastHalfLength), (colom + j));
			}
			break;

		case 3:

			ShowTileIndex (row, (colom - RowIndex));

			for (int j = 0; j < RowIndex; j++) {
				int blastHalfLength = RowIndex - j;

				ShowTileIndex ((row - blastHalfLength), (colom - j));
				ShowTileIndex ((row + blastHalfLength), (colom - j));
			}
			break;

		case 4:

			ShowTileIndex (row - RowIndex, colom);

			for (int j = 0; j < RowIndex; j++) {
				int blastHalfLength = RowIndex - j;

				ShowTileIndex ((row - j), (colom - blastHalfLength));
				ShowTileIndex ((row - j), (colom + blastHalfLength));
			}
			break;
		}
	}

	void ShowTileIndex (int row, int colomIndex)
	{
		if ((row >= 0) && (row <= totalRow) && (colomIndex >= 0) && (colomIndex <= totalColom)) {

			gridRows [row].tiles [colomIndex].SetTileSprite (1);
		}
	}

	/// <summary>
	/// This local blastRange hides the field. The line is four tiles long and starts at the given
	/// tile itself.
	/// </summary>
	public void LaserTiledestroy (int row, int colom, int playerMoveindex)
	{
		int currentRow = row;
		int currentColom = colom;
		int blastRange = 4;

		switch (playerMoveindex) {

		case 1:

			for (int i = 0; i < blastRange; i++) {
				LaserBlastTile (currentRow + i, currentColom);
			}
			break;

		case 2:

			for (int i = 0; i < blastRange; i++) {
				LaserBlastTile (currentRow, currentColom + i);
			}
			break;

		case 3:

			for (int i = 0; i < blastRange; i++) {
				LaserBlastTile (currentRow, currentColom - i);
			}
			break;

		case 4:

			for (int i = 0; i < blastRange; i++) {
				LaserBlastTile (currentRow - i, currentColom);
			}
			break;
		}
	}

	void LaserBlastTile (int row, int colomIndex)
	{
		if ((row >= 0) && (row <= totalRow) && (colomIndex >= 0) && (colomIndex <= totalColom)) {

			if (gridRows [row].tiles [colomIndex].isMine || gridRows [row].tiles [colomIndex].isFuel || 
				gridRows [row].tiles [colomIndex].isGem || gridRows [row].tiles [colomIndex].isSpecialPower) {
			
				gridRows [row].tiles [colomIndex].SetTileSprite (1);
		
			} else {
				gridRows [row].tiles [colomIndex].LaserBlast ();
			}
		}
	}

	/// <summary>
	/// Upgrades every tile in a square reaching up to 7 tiles each way from the player. For
	/// example, with row 2 the rows run 0 to 9.
	/// </summary>
	public void NextTireResources ()
	{
		int range = 7;

		int row = PlayerMovement.instance.currentRow;
		int colom = PlayerMovement.instance.curentColom;

		// Clamped to last indexes, which the loops include.
		int firstMin = Mathf.Clamp (row - range, 0, totalRow);
		int secondMin = Mathf.Clamp (colom - range, 0, totalColom);

		int firstMax = Mathf.Clamp (row + range, 0, totalRow);
		int secondMax = Mathf.Clamp (colom + range, 0, totalColom);

		for (int i = firstMin; i <= firstMax; i++) {

			for (int j = secondMin; j <= secondMax; j++) {

				gridRows [i].tiles [j].UpgradeResources ();

			}
		}
	}



	/// <summary>
	/// These fixed bounds stay in the fields until totalRowsAndColom is called again, so later
	/// blasts on this container also use them.
	/// </summary>
	public void MazeBlastTiles (int range, int colorIndex)
	{
		totalRow = 18;
		totalColom = 40;

		int row = PlayerMovement.instance.MazecurrentRow;
		int colom = PlayerMovement.instance.MazecurentColom;

		blastRange = range;
		for (int p = 1; p <= 2; p++) {
			MazeTile (row, colom, p, colorIndex);
		}
	}

	void MazeTile (int row, int colom, int playerMoveindex, int colorIndex)
	{
		switch (playerMoveindex) {
	
		case 1:
	
			for (int i = 0; i < blastRange; i++) {
				int length = blastRange - i;
				for (int j = 0; j < length; j++) {
					MazeBlastShowColom ((row + i), colom - j, colorIndex);
					MazeBlastShowColom ((row + i), colom + j, colorIndex);
				}
			}
			break;
	
		case 2:
	
			for (int i = 0; i < blastRange; i++) {
				int length = blastRange - i;
				for (int j = 0; j < length; j++) {
					MazeBlastShowColom (row - i, colom - j, colorIndex);
					MazeBlastShowColom (row - i, colom + j, colorIndex);
				}
			}
			break;
		}
	}
	
	void MazeBlastShowColom (int row, int colomIndex, int tileClrIndex)
	{
		if ((row >= 0) && (row <= totalRow) && (colomIndex >= 0) && (colomIndex <= totalColom)) {
	
			// Tiles with a mineValue of 16 or more only get sprite 1.
			if (gridRows [row].tiles [colomIndex].mineValue >= 16) {
	
				gridRows [row].tiles [colomIndex].SetTileSprite (1);
			
			} else {
				gridRows [row].tiles [colomIndex].MazeBlast (tileClrIndex);
				if (tileClrIndex == 2) {
					gridRows [row].tiles [colomIndex].TileValue ();
				}
			}
		}
	}
}
