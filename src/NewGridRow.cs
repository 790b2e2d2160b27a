using UnityEngine;
using System.Collections.Generic;

public class NewGridRow : MonoBehaviour {

	public List<NewGridTile> tiles;

	/// <summary>
	/// Creates a list of totalColom null slots that the spawner fills by index.
	/// </summary>
	public void SetTileColum (int totalColom)
	{
		NewGridTile[] gridChilds = new NewGridTile[totalColom];
		tiles = new List<NewGridTile> (gridChilds);
	}
}
