using UnityEngine;
using System.Collections.Generic;

public class NewGridRow : MonoBehaviour {

	public List<NewGridTile> tiles;

	/// <summary>
	/// Creates a list of totalRow null slots that the spawner fills by index; the parameter is the
	/// column count.
	/// </summary>
	public void SetTileColum (int totalRow)
	{
		NewGridTile[] gridChilds = new NewGridTile[totalRow];
		tiles = new List<NewGridTile> (gridChilds);
	}
}
