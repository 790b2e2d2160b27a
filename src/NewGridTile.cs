/*
 * Holds one grid tile's content (empty, mineral, stone, fuel, gem or special power) and its dig
 * state, and turns player contact, blasts and power-ups into changes to that state. TileSet loads
 * content and colour from MineData by tileIndex. Trigger contacts on layer 10 start drilling and
 * move the player; contacts on layer 9 collect the content, apply stone damage and save it through
 * SaveAndLoadData. colorIndex is the dig state, with 2 meaning dug, and SetTileSprite only ever
 * raises it.
 */
using UnityEngine;
using System.Collections;

public class NewGridTile : MonoBehaviour {
	public int colomIndex;
	public int rowIndex;
	public int tileIndex;
	/// <summary>
	/// Content value: it indexes mineSp and mineralClr and is compared against Minerals.mineralType
	/// values.
	/// </summary>
	public int mineValue;
	/// <summary>
	/// Dig state: it indexes spColors and miniSpColors, and 2 marks a dug tile.
	/// </summary>
	public int colorIndex;
	public bool isMine;
	public bool isStone;
	public bool isFuel;
	public bool isGem;
	public bool isSpecialPower;
	public Sprite topTileSprite;
	public Sprite[] mineSp;
	public Color[] spColors;
 	public Color[] miniSpColors;
	public Color[] mineralClr;
	public int stoneDrillIndex;

	private SpriteRenderer spriteRenderer;
	public SpriteRenderer minimapSPRenderer;
	public GameObject drillMineSmoke;
	public GameObject drilStoneSmoke;
	public GameObject drilMine;
	public GameObject drilStone;
	public GameObject sonarPulseParti;
	public GameObject blastExploParti;
	public GameObject laserBlastParti;
	public bool mazeTile;
	/// <summary>
	/// Snapshot of the tile's starting content, filled in Awake for maze tiles and restored by
	/// LoadMazeData.
	/// </summary>
	int mazeMineValue;
	int mazeColorIndex;
	bool mazeIsMine;
	bool mazeIsStone;

	void Awake(){
		// The cast yields null if the tile's renderer is not a SpriteRenderer, and every later
		// sprite or colour write would then throw.
		spriteRenderer = GetComponent<Renderer>() as SpriteRenderer;
		if (mazeTile) {
			// Taken in Awake, so the snapshot records the inspector values before any TileSet call
			// changes them.
			SaveMazeData();
		}
	}

	void SaveMazeData()
	{
		mazeMineValue = mineValue;
		mazeColorIndex = colorIndex;
		mazeIsMine = isMine;
		mazeIsStone = isStone;
		minimapSPRenderer.color = mineralClr [mineValue];
	}

	/// <summary>
	/// Unlike SetTileSprite, this can lower colorIndex back to the snapshot value, and it saves
	/// nothing.
	/// </summary>
	public void LoadMazeData()
	{
		mineValue = mazeMineValue;
		colorIndex = mazeColorIndex;
		isMine = mazeIsMine;
		isStone = mazeIsStone;
		spriteRenderer.color = spColors [colorIndex];
		MinimapColorSet (colorIndex);
	}


	/// <summary>
	/// Raises colorIndex but never lowers it. For example, with colorIndex 1, SetTileSprite(2)
	/// recolours the tile, counts mission 14 outside maze mode and saves. Any later call with 2 or
	/// less does nothing, so repeated calls are harmless.
	/// </summary>
	public void SetTileSprite(int index)
	{
		if (colorIndex < index) {
			colorIndex = index;
			spriteRenderer.color = spColors [index];
			MinimapColorSet (index);
			if(index == 2 && !SpecialPower.isMazeSpecial)MissionManage.instance.UpdateMission(14,1);
			SaveAndLoadData.instance.TileColorChange(tileIndex,index);
		}
	}

	/// <summary>
	/// t is the column and r is the row; row 0 later gets topTileSprite in TileSet.
	/// </summary>
	public void SetIndexes(int t,int r)
	{
		colomIndex = t;
		rowIndex = r;
	}
	
	/// <summary>
	/// Needs tileIndex set first, and the stored values must be valid indexes: content into mineSp
	/// and mineralClr, colour into spColors and miniSpColors. All flags are reset, then the first
	/// matching check wins, in this order: stone, fuel, mine list, gem list, power list. Content
	/// that matches none of them sets no flag but still gets its sprite.
	/// </summary>
	public void TileSet()
	{
		isMine = false;
		isStone = false;
		isFuel = false;
		isGem = false;
		isSpecialPower = false;
		int num = 0;
		int clrIndex = 1;
		
		num = MineData.instance.mineTileNo [tileIndex];
		clrIndex = MineData.instance.mineColorIndex [tileIndex];
		// Assigned directly, bypassing SetTileSprite's rise-only rule, because the value comes
		// from stored data.
		colorIndex = clrIndex;
		
		if (num == 0) {
			isMine = false;
		}
		else {
			// An already dug tile (colorIndex 2) never becomes stone, even with stone or heavy stone
			// content. Such a value then falls through to the fuel, mine, gem and power checks instead.
			if(colorIndex != 2 && (num == (int)Minerals.mineralType.Stone || num == (int)Minerals.mineralType.HeavyStone))
			{
				isStone = true;
				if(num == (int)Minerals.mineralType.Stone)
				{
					// How hard the stone is to drill comes from the drill upgrade values: index 1
					// for stone and index 2 for heavy stone.
					stoneDrillIndex = (int) DrillUpgrade.itemValue[1];
				}
				else
				{
					stoneDrillIndex = (int) DrillUpgrade.itemValue[2];
				}
			}
			else if (num == (int)Minerals.mineralType.Fuel || num == (int)Minerals.mineralType.BigFuel) {
				isFuel = true;
			} else if (PlayerData.instance.mineDataIndex.Contains (num)) {
				isMine = true;
			} else if (PlayerData.instance.gemDataIndex.Contains (num)) {
				isGem = true;
			} else if (PlayerData.instance.specialPowerDataIndex.Contains (num)) {
				isSpecialPower = true;
				SpecialPowerSet (num);
			}
			
		}
		// SpecialPowerSet adds its button only when the tile has fewer than two children, so the
		// button sits at child 1. A reload without a power removes that leftover button.
		if (!isSpecialPower && transform.childCount >= 2) {
			if(transform.GetChild(1).name.Contains("SpecialPower_Btn"))
			{
				Destroy (transform.GetChild(1).gameObject);
			}
		}
		// Must be set before MinimapColorSet below, which reads mineValue when the colour index is
		// 1.
		mineValue = num;
		if (rowIndex == 0) {
			spriteRenderer.sprite = topTileSprite;
		}
		else {
			spriteRenderer.sprite = mineSp [num];
		}
		spriteRenderer.color = spColors [clrIndex];
		MinimapColorSet (clrIndex);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// A layer 10 contact starts a dig and moves the player; a layer 9 contact finishes it and
		// collects the content.
		if(other.gameObject.layer == 10)
		{
			// The drilling sound plays only on tiles not yet dug.
			if(colorIndex < 2)
			{
				AudioManager.instance.PlayerSound(AudioManager.instance.drilling);
			}
			if(isStone)
			{
				DrillStone();
			}
			else if(colorIndex < 2)
			{
				DrillMine();
			}
			// In maze mode the player moves by MazeNextMove, and the teleport, reveal, laser and
			// fuel meter steps are skipped.
			if(SpecialPower.isMazeSpecial)
			{
				PlayerMovement.instance.MazeNextMove(rowIndex,colomIndex);
				PlayerMovement.instance.Setspeed(colorIndex);
				return;
			}

			playerTravelPosition.SetTeleportValue(gameObject.transform.position,rowIndex,colomIndex);
			NewGridSpawner.instance.gridRowsContainer.showTile(rowIndex,colomIndex,PlayerMovement.moveIndex);
			if(SpecialPower.isLaserSpecial)
			{
				NewGridSpawner.instance.gridRowsContainer.LaserTiledestroy(rowIndex,colomIndex,PlayerMovement.moveIndex);
			}
			PlayerMovement.instance.NextMove(rowIndex,colomIndex);
			PlayerMovement.instance.Setspeed(colorIndex);
			// The fuel meter gets 4 for an undug tile and 2 for a dug one.
			if(colorIndex < 2){
				PlayerData.instance.FuelMeterShow(4);
			}
			else{
				PlayerData.instance.FuelMeterShow(2);
			}

		}
		if (other.gameObject.layer == 9) 
		{
			AudioManager.instance.playerSource.Stop();
			if(isStone)
			{
				SmokeDrillStone();
			}
			else if(colorIndex < 2)
			{
				SmokeDrillMine();
			}
			// Maze mode marks the tile dug, then returns before collection, damage, missions,
			// saving and the content clear at the end.
			if(SpecialPower.isMazeSpecial)
			{
				SetTileSprite(2);
				return;
			}

			// Power tiles are not marked dug here; UseSpecialPower does that when the power is
			// used.
			if(!isSpecialPower && colorIndex < 2)
			{
				SetTileSprite(2);
				MissionManage.instance.UpdateMission (15, 1);
			}
			PlayerData.instance.MeterShow(rowIndex);
			if(!isSpecialPower)
			{
				SaveAndLoadData.instance.TileMineValueChange(tileIndex, 0);
			}
			// The mineral's value goes to cargo. The FirstMine preference makes message 0 show
			// only on the first collection.
			if (isMine && mineValue > 0) 
			{
				AudioManager.instance.PlayerSound(AudioManager.instance.mineralLoad);
				PlayerData.instance.CargoStore (mineValue);
				mineValue = 0;
				isMine = false;
				if(PlayerPrefs.GetInt("FirstMine") == 0)
				{
					PlayerPrefs.SetInt("FirstMine",1);
					GeneralMessage(0);
				}

			}
			if (isStone) 
			{
				// This reads mineValue before it is reset to 0. Stone costs 5 health and heavy
				// stone costs 10.
				if (mineValue == (int)Minerals.mineralType.Stone) 
				{
					PlayerData.instance.DecreaseHealth (5.0f);
					MissionManage.instance.UpdateMission (20, 1);
				} 
				else 
				{
					PlayerData.instance.DecreaseHealth (10.0f);
					MissionManage.instance.UpdateMission (21, 1);
				}
				mineValue = 0;
				isStone = false;

			}
			// The fuel content value is passed as the barrel amount.
			if (isFuel && mineValue > 0) 
			{
				PlayerData.instance.AddFuelBarrel(mineValue);
				mineValue = 0;
				isFuel = false;
			}
			// The gem's mineValue is not zeroed here, but the TileValue call below clears it once
			// the tile is dug.
			if (isGem) {
				GemManage.instance.GemPopUpShow(mineValue);
				if(PlayerPrefs.GetInt("OsmiumMine") == 0 && mineValue == 5)
				{
					PlayerPrefs.SetInt("OsmiumMine",1);
					GeneralMessage(2);
				}
				isGem = false;
			}
		}

		// This runs for both layers, so any contact with a dug tile wipes whatever content is
		// left.
		if (colorIndex == 2) 
		{
			TileValue();
		}
	}

	/// <summary>
	/// Clears content flags and value but leaves isSpecialPower and the saved data untouched.
	/// </summary>
	public void TileValue()
	{
			mineValue = 0;
			isMine = false;
			isStone = false;
			isFuel = false;
			isGem = false;
	}

	/// <summary>
	/// Colour index 1 shows the content colour, mineralClr[mineValue]; any other index uses
	/// miniSpColors, e.g. 0 gives miniSpColors[0].
	/// </summary>
	void MinimapColorSet(int index)
	{
		if (index == 1) 
		{
			minimapSPRenderer.color = mineralClr [mineValue];
		} 
		else 
		{
			minimapSPRenderer.color = miniSpColors [index];
		}
	}

	/// <summary>
	/// Dug tiles are skipped. Otherwise the effect is parented to the tile at its centre, the tile
	/// is marked dug and its content is cleared.
	/// </summary>
	public void LaserBlast()
	{
		if (colorIndex != 2) 
		{
			GameObject blast = Spawner.Spawn (laserBlastParti, transform.position, Quaternion.identity);
			blast.transform.SetParent (transform);
			blast.transform.localPosition = Vector3.zero;
			blast.transform.localScale = Vector3.one;
			SetTileSprite (2);
			TileValue ();
		}
	}

	/// <summary>
	/// Only mines below 12 are upgraded, and value 5 is stepped over. For example, 4 goes to 6 (4 →
	/// 5 → 6), and 11 goes to 12, the cap. The new value is saved.
	/// </summary>
	public void UpgradeResources()
	{
		if (isMine && mineValue < 12) {
			mineValue++;
			if(mineValue == 5)
			{
				mineValue++;
			}
			spriteRenderer.sprite = mineSp [mineValue];
			SaveAndLoadData.instance.TileMineValueChange(tileIndex,mineValue);
		}
	}

	private void SpecialPowerSet(int mIndex)
	{
		// The child count check keeps this to at most one button per tile.
		if (transform.childCount >= 2) {
			return;
		}
		GameObject spBtn = Instantiate (Resources.Load ("Prefab/SpecialPower_Btn"), transform.position,Quaternion.identity) as GameObject;
		spBtn.transform.SetParent (transform);
		spBtn.transform.localPosition = Vector3.zero;
		spBtn.transform.localScale = Vector3.one;
		// Power content Sonar_SP to SuperCharge_SP maps to button images 0 to 4. Any other value
		// leaves the image unset.
		switch(mIndex)
		{
		case (int)Minerals.mineralType.Sonar_SP:
			spBtn.GetComponent<PowerStart> ().PowerImageSet (0);
			break;
		case (int)Minerals.mineralType.Laser_SP:
			spBtn.GetComponent<PowerStart> ().PowerImageSet (1);
			break;
		case (int)Minerals.mineralType.UpgradeResource_SP:
			spBtn.GetComponent<PowerStart> ().PowerImageSet (2);
			break;
		case (int)Minerals.mineralType.Maze_SP:
			spBtn.GetComponent<PowerStart> ().PowerImageSet (3);
			break;
		case (int)Minerals.mineralType.SuperCharge_SP:
			spBtn.GetComponent<PowerStart> ().PowerImageSet (4);
			break;
		}
	}

	/// <summary>
	/// Clears the power, saves empty content and marks the tile dug; the button child stays in
	/// place.
	/// </summary>
	public void UseSpecialPower()
	{
		isSpecialPower = false;
		SaveAndLoadData.instance.TileMineValueChange(tileIndex,0);
		SetTileSprite(2);
	}

	/// <summary>
	/// Maps a message index to a popup text; any other index shows nothing.
	/// </summary>
	void GeneralMessage(int index)
	{
		switch(index)
		{
		case 0:
			GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.firstDigResources);
			break;
		case 1:
			GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.hittingRockMessage);
			break;
		case 2:
			GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty,GameMessagesManage.ReachEndMessage);
			break;
		}
	}

	/// <summary>
	/// Blast type 1 clears the content at once. Types 1 and 2 count missions and show an explosion.
	/// Type 3 shows sonar. Every type recolours the tile after 0.2 seconds; the reveal types 3 and 4
	/// keep the tile's content.
	/// </summary>
	public void TileBlockBlast(int colorNo,int blastNo)
	{
		switch(blastNo)
		{
		case 1:
			BlastExplositionParicle();
			// Mission 17 counts only blasts on tiles not yet dug.
			if(colorIndex < 2)
			{
				MissionManage.instance.UpdateMission(17,1);
			}
			if(isStone)
			{
				if(mineValue == (int)Minerals.mineralType.Stone)
				{
					MissionManage.instance.UpdateMission(20,1);
				}
				else
				{
					MissionManage.instance.UpdateMission(21,1);
				}
			}
			TileValue();
			StartCoroutine(TilecolorChange(colorNo));
			break;
		case 2:
			BlastExplositionParicle();
			if(colorIndex < 2)
			{
				MissionManage.instance.UpdateMission(17,1);
			}
			if(isStone)
			{
				if(mineValue == (int)Minerals.mineralType.Stone)
				{
					MissionManage.instance.UpdateMission(20,1);
				}
				else
				{
					MissionManage.instance.UpdateMission(21,1);
				}
			}
			// Type 2 leaves the content in place until TilecolorChange clears it 0.2 seconds
			// later.
			StartCoroutine(TilecolorChange(colorNo));
			break;
		case 3:
			SonarParticle();
			StartCoroutine(TilecolorChange(colorNo, false));
			break;
		case 4:
			StartCoroutine(TilecolorChange(colorNo, false));
			break;

		}
	}

	IEnumerator TilecolorChange(int index, bool clear = true)
	{
		// The recolour and, for the blasts, the content clear are delayed 0.2 seconds, after the effect starts.
		yield return new WaitForSeconds(0.2f);
		StopCoroutine ("TilecolorChange");
		// Because SetTileSprite only raises the colour, a lower index leaves the colour as it is,
		// while the clear below still runs.
		SetTileSprite (index);
		if (clear) TileValue ();
	}

	/// <summary>
	/// Each effect helper returns at once when its prefab is unset. Otherwise it spawns the effect
	/// through Spawner and parents it to the tile at local zero, with unit scale.
	/// </summary>
	private void DrillMine()
	{
		if (drilMine == null) 
		{
			return;
		}
		GameObject effect = Spawner.Spawn (drilMine, transform.position, Quaternion.identity);
		effect.transform.SetParent (transform);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	private void DrillStone()
	{
		if (drilStone == null) 
		{
			return;
		}
		GameObject effect = Spawner.Spawn (drilStone, transform.position, Quaternion.identity);
		effect.transform.SetParent (transform);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	private void SmokeDrillMine()
	{
		if (drillMineSmoke == null) 
		{
			return;
		}
		GameObject effect = Spawner.Spawn (drillMineSmoke, transform.position, Quaternion.identity);
		effect.transform.SetParent (transform);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	private void SmokeDrillStone()
	{
		if (drilStoneSmoke == null) 
		{
			return;
		}
		GameObject effect = Spawner.Spawn (drilStoneSmoke, transform.position, Quaternion.identity);
		effect.transform.SetParent (transform);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Spawned only by blast type 3.
	/// </summary>
	private void SonarParticle()
	{
		if (sonarPulseParti == null) 
		{
			return;
		}
		GameObject effect = Spawner.Spawn (sonarPulseParti, transform.position, Quaternion.identity);
		effect.transform.SetParent (transform);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	private void BlastExplositionParicle()
	{
		if (blastExploParti == null) 
		{
			return;
		}
		GameObject effect = Spawner.Spawn (blastExploParti, transform.position, Quaternion.identity);
		effect.transform.SetParent (transform);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Shows the explosion and raises the colour, but clears no content and counts no missions.
	/// </summary>
	public void MazeBlast(int cIndex)
	{
		BlastExplositionParicle ();
		SetTileSprite (cIndex);
	}
}
