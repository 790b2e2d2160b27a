/*
 * Drives a player that steps one grid tile at a time. On-screen buttons set direction flags.
 * Update turns a held flag into a target position one tile away, then moves toward it, while
 * easing a horizontal background offset that feeds four parallax materials. Before each step,
 * isDrill checks the neighbouring tile in either the main grid or the active maze grid. It uses
 * row and column indices supplied from outside through NextMove and MazeNextMove. A new step
 * starts only when isMove is 0. Teleport, maze and reset methods place the player and background
 * directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start. PointerListener and other scripts reach the player through this static
    /// reference, so it is null until Start has run.
    /// </summary>
    public static PlayerMovement instance;
    public GameObject PlayerObj;
    public float playerSpeed;
    private float setplayerSpeed;
    /// <summary>
    /// Movement state: 0 means idle and ready for input, 1 means travelling toward targetPosition,
    /// and 2 means the game-over delay, which blocks both new steps and travel.
    /// </summary>
    private int isMove;
    private Vector3 targetPosition;
    private Vector3 playerPos;
    /// <summary>
    /// Direction of the latest step, using the same codes as isDrill: 1 down, 2 right, 3 left, 4
    /// up.
    /// </summary>
    public static int moveIndex;
    public static int playerUpgradeIndex;
    public float boundryRightX;
    public float boundryLeftX;
    public float boundryTopY;
    public float boundryBottomY;
    /// <summary>
    /// Static, so these held-button flags are shared by every instance and survive until a click
    /// handler or ReleaseAllKey changes them.
    /// </summary>
    static bool isUp, isDown, isLeft, isRight;
    /// <summary>
    /// The 0.5 default only applies until Start replaces it with the grid's tile spacing.
    /// </summary>
    public float moveValue = 0.5f;
    public int drillIndex;
    /// <summary>
    /// Net count of horizontal steps: each left step subtracts 1 and each right step adds 1.
    /// </summary>
    private int leftRightIndex;
    public Material mainBgMat, layer1Mat, layer2Mat, layer3Mat;
    public GameObject playerCollider,playerParicle;
    public SpriteRenderer playerSprite;
    public Sprite[] playerSP;
    /// <summary>
    /// One entry per upgrade level, chosen by playerUpgradeIndex. In each entry the sprite array is
    /// ordered left, right, down, up.
    /// </summary>
    public List<playerUpgradeSprites> playerUpgradeSP = new List<playerUpgradeSprites>();
    /// <summary>
    /// currentBgPos jumps by exactly 1 per horizontal step. bgPos eases toward it each frame and is
    /// the value actually scrolled.
    /// </summary>
    public Vector2 currentBgPos,bgPos;
    /// <summary>
    /// A value of -1 here makes isDrill allow the matching moves without reading any tile.
    /// </summary>
    public int currentRow,curentColom;
    int MineIndex, mineColor;
    public int MazecurrentRow, MazecurentColom;
    public static bool isSpeedPower;

    //=======================================================================================
    void Start()
    {
        instance = this;
        // Reads the grid spawner's singleton, so that spawner must already exist when this Start
        // runs.
        moveValue = NewGridSpawner.instance.gridTileDistanceOffset;
        leftRightIndex = 0;
        BackgroundScroll(0);
    }

    public void LoadPlayerSpeed(int speedindex)
    {
        playerSpeed = SpeedUpgrade.itemValue[speedindex];
        // Update moves at setplayerSpeed, so reloading the speed here drops any multiplier applied
        // by Setspeed until Setspeed is called again.
        setplayerSpeed = playerSpeed;
    }

    public void BoundrySet()
    {
        
        // The right edge comes from the second-to-last column tile of row 0, and the bottom edge
        // from the second-to-last row. Both the left and top edges are taken from row 0.
        boundryRightX = NewGridSpawner.instance.gridRowsContainer.gridRows[0].tiles[NewGridSpawner.instance.GridCollumns-2].transform.position.x + 0.2f;
        boundryLeftX = NewGridSpawner.instance.gridRowsContainer.gridRows[0].transform.position.x + 0.5f;
        boundryTopY = NewGridSpawner.instance.gridRowsContainer.gridRows[0].transform.position.y + NewGridSpawner.instance.gridTileDistanceOffset - 0.5f;
        boundryBottomY = NewGridSpawner.instance.gridRowsContainer.gridRows[NewGridSpawner.instance.GridRows-2].transform.position.y - 0.5f;
    }
    //=======================================================================================

    void Update()
    {
        
        // The checks run left, right, up, down. The first one that starts a step sets isMove to 1,
        // so the later ones are skipped when several buttons are held.
        if (isLeft && isMove==0)
        {
            // Edges are ignored while the maze power is active. Returning ends this Update call,
            // and no step is in progress at this point.
            if (this.transform.position.x <= boundryLeftX && !SpecialPower.isMazeSpecial) return;
            // A tile the drill cannot break plays the wall sound and stops the step before any
            // state changes.
            if (!isDrill(3)) { AudioManager.instance.PlayerSound(AudioManager.instance.wallCollaps); return; }
            targetPosition = this.transform.position;
            targetPosition.x = targetPosition.x - moveValue;
            isMove = 1;
            moveIndex = 3;
            leftRightIndex = leftRightIndex - 1;
            // The background target moves one unit per column, regardless of moveValue.
            currentBgPos.x -=1;
            playerCollider.transform.eulerAngles = new Vector3(0, 0, -90);
            playerParicle.transform.eulerAngles = new Vector3(-145, -90, 90);
            playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[0];
        }
        if (isRight && isMove==0)
        {
            if (this.transform.position.x >= boundryRightX && !SpecialPower.isMazeSpecial) return;
            if (!isDrill(2)) { AudioManager.instance.PlayerSound(AudioManager.instance.wallCollaps); return; }
            targetPosition = this.transform.position;
            targetPosition.x = targetPosition.x + moveValue;
            isMove = 1;
            moveIndex = 2;
            leftRightIndex = leftRightIndex + 1;
            currentBgPos.x += 1;
            playerCollider.transform.eulerAngles = new Vector3(0, 0, 90);
            playerParicle.transform.eulerAngles = new Vector3(-35, -90, 90);
            playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[1];
        }
        if (isUp && isMove==0)
        {
            // Reaching the top edge shows the meter instead of playing the wall sound.
            if (this.transform.position.y >= boundryTopY && !SpecialPower.isMazeSpecial) { PlayerData.instance.MeterShow(-1);return; }
            if (!isDrill(4)) { AudioManager.instance.PlayerSound(AudioManager.instance.wallCollaps); return; }
            targetPosition = this.transform.position;
            targetPosition.y = targetPosition.y + moveValue;
            isMove = 1;
            moveIndex = 4;
            playerCollider.transform.eulerAngles = new Vector3(0, 0, 180);
            playerParicle.transform.eulerAngles = new Vector3(90, -90, 90);
            playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[3];
        }
        if (isDown && isMove==0)
        {
            if (this.transform.position.y <= boundryBottomY && !SpecialPower.isMazeSpecial) return;
            if (!isDrill(1)) { AudioManager.instance.PlayerSound(AudioManager.instance.wallCollaps); return; }
            targetPosition = this.transform.position;
            targetPosition.y = targetPosition.y - moveValue;
            isMove = 1;
            moveIndex = 1;
            playerCollider.transform.eulerAngles = new Vector3(0, 0, 0);
            playerParicle.transform.eulerAngles = new Vector3(-90, -90, 90);
            playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[2];
        }

        if(isMove == 1)
        {
            // The step runs at setplayerSpeed units per second, which is the value left by
            // LoadPlayerSpeed or Setspeed.
            this.transform.position = Vector3.MoveTowards(this.transform.position, targetPosition, setplayerSpeed * Time.deltaTime);
            // The background eases at 80% of the player speed. With setplayerSpeed 5, bgPos moves
            // 4 units per second toward currentBgPos.
            bgPos = Vector2.MoveTowards(bgPos,currentBgPos, (setplayerSpeed/1.25f) * Time.deltaTime);
            BackgroundScroll(bgPos.x);
            // The exact comparison works because MoveTowards returns the target itself once it is
            // within one frame's distance.
            if (this.transform.position == targetPosition)
            {
                // Fuel is checked only on arrival, so the player always finishes the tile it
                // started.
                if (PlayerData.instance.fuelCapacity == 0)
                {
                    GameOver();
                }
                else isMove = 0;
            }
        }
    }
    #region GameOver

    //=======================================================================================

    public void GameOver()
    {
        // isMove 2 blocks movement for the one second before GameOverAndReset runs.
        isMove = 2;
        Invoke("GameOverAndReset", 1f);
    }

    /// <summary>
    /// Restores the left-facing sprite, collider and particle angles and a zero background offset,
    /// then sets isMove back to 0 and starts the game-over calculation.
    /// </summary>
    private void GameOverAndReset()
    {
        NewGridSpawner.instance.loadObjectForGamePlay.SetActive(true);
        playerCollider.transform.eulerAngles = new Vector3(0, 0, -90);
        playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[0];
        playerParicle.transform.eulerAngles = new Vector3(-145, -90, 90);
        isMove = 0;
        currentBgPos = Vector3.zero;
        bgPos = currentBgPos;
        BackgroundScroll(0);
        PlayerData.instance.GameOverCalculate();
    }





    #endregion

    //=======================================================================================

    public void NextMove(int rw,int cl)
    {
        // Stores the main-grid tile indices that isDrill and the laser click handlers use as the
        // player's current cell.
        currentRow = rw;
        curentColom = cl;
    }

    public void MazeNextMove(int rw, int cl)
    {
        // Maze-grid counterparts of currentRow and curentColom, read by isDrill while the maze
        // power is active.
        MazecurrentRow = rw;
        MazecurentColom = cl;
    }

    //=======================================================================================

    bool isDrill(int index)
    {
        // Index codes: 1 down, 2 right, 3 left, 4 up. Returns true when the neighbouring tile in
        // that direction can be entered. The tile's mineValue is left in the MineIndex field.
        bool isStone = false;
        switch (index)
        {
            case 1:
                if(currentRow == -1) { return true; }
                if(!SpecialPower.isMazeSpecial)
                {
                    MineIndex = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow + 1].tiles[curentColom].mineValue;
                    isStone = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow + 1].tiles[curentColom].isStone;
                }
                else
                {
                    MineIndex = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow + 1].tiles[MazecurentColom].mineValue;
                    isStone = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow + 1].tiles[MazecurentColom].isStone;
                }

                // The first stone ever touched shows a one-time message, whether or not the drill
                // can break it. The PlayerPrefs flag keeps it from showing again.
                if (PlayerPrefs.GetInt("FirstStone")==0 && isStone)
                {
                    PlayerPrefs.SetInt("FirstStone", 1);
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, GameMessagesManage.hittingRockMessage);
                }

                // A stone tile passes only when drillIndex is strictly greater than its mineValue.
                // Drill 3 passes mineValue 2, but not mineValue 3. A tile that is not stone always
                // passes.
                if (isStone)
                {
                    if (drillIndex > MineIndex)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                break;
            case 2:
                // Cases 2 and 3 both skip the tile check when the column is -1.
                if (curentColom == -1) { return true; }
                if (!SpecialPower.isMazeSpecial)
                {
                    MineIndex = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow].tiles[curentColom + 1].mineValue;
                    isStone = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow].tiles[curentColom + 1].isStone;
                }
                else
                {
                    MineIndex = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow].tiles[MazecurentColom + 1].mineValue;
                    isStone = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow].tiles[MazecurentColom + 1].isStone;
                }

                if (PlayerPrefs.GetInt("FirstStone") == 0 && isStone)
                {
                    PlayerPrefs.SetInt("FirstStone", 1);
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, GameMessagesManage.hittingRockMessage);
                }

                if (isStone)
                {
                    if (drillIndex > MineIndex)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                break;
            case 3:
                if (curentColom == -1) { return true; }
                if (!SpecialPower.isMazeSpecial)
                {
                    MineIndex = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow].tiles[curentColom - 1].mineValue;
                    isStone = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow].tiles[curentColom - 1].isStone;
                }
                else
                {
                    MineIndex = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow].tiles[MazecurentColom - 1].mineValue;
                    isStone = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow].tiles[MazecurentColom - 1].isStone;
                }

                if (PlayerPrefs.GetInt("FirstStone") == 0 && isStone)
                {
                    PlayerPrefs.SetInt("FirstStone", 1);
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, GameMessagesManage.hittingRockMessage);
                }

                if (isStone)
                {
                    if (drillIndex > MineIndex)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                break;
            case 4:
                // In row 0 (the maze's own row while inside it) an upward move skips the tile check, since
                // there is no row -1 to read.
                if ((SpecialPower.isMazeSpecial ? MazecurrentRow : currentRow) == 0) { return true; }
                if (!SpecialPower.isMazeSpecial)
                {
                    MineIndex = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow - 1].tiles[curentColom].mineValue;
                    isStone = NewGridSpawner.instance.gridRowsContainer.gridRows[currentRow - 1].tiles[curentColom].isStone;
                }
                else
                {
                    MineIndex = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow - 1].tiles[MazecurentColom].mineValue;
                    isStone = MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo].gridRows[MazecurrentRow - 1].tiles[MazecurentColom].isStone;
                }

                if (PlayerPrefs.GetInt("FirstStone") == 0 && isStone)
                {
                    PlayerPrefs.SetInt("FirstStone", 1);
                    GeneralMessagePopUp._instance.GeneralMessageShow(string.Empty, GameMessagesManage.hittingRockMessage);
                }

                if (isStone)
                {
                    if (drillIndex > MineIndex)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                break;
        }

        return false;
    }

    public void Setspeed(int index)
    {
        // The speed power overrides the index rule. With playerSpeed 4, the result is 8 under the
        // power, 2.2 for index 0 or 1, and 5 for any other index.
        if (isSpeedPower) setplayerSpeed = playerSpeed * 2;
        else
        {
            if (index < 2) setplayerSpeed = playerSpeed * 0.55f;
            else setplayerSpeed = playerSpeed * 1.25f;
        }

    }

    //=======================================================================================

    public void UpClick(bool value)
    {
        // Each handler runs on both press and release. While the laser power is active, every call
        // passes the neighbouring tile and the matching isDrill direction code to
        // LaserTiledestroy.
        if (SpecialPower.isLaserSpecial && currentRow != -1)
            NewGridSpawner.instance.gridRowsContainer.LaserTiledestroy(currentRow - 1, curentColom, 4);
        isUp = value;
        CameraPan._instance.CameraReset();
    }
    public void DownClick(bool value)
    {
        if (SpecialPower.isLaserSpecial && currentRow != -1)
            NewGridSpawner.instance.gridRowsContainer.LaserTiledestroy(currentRow + 1, curentColom, 1);
        isDown = value;
        CameraPan._instance.CameraReset();
    }
    public void RightClick(bool value)
    {
        if (SpecialPower.isLaserSpecial && curentColom != -1)
            NewGridSpawner.instance.gridRowsContainer.LaserTiledestroy(currentRow, curentColom + 1, 2);
        isRight = value;
        CameraPan._instance.CameraReset();
    }
    public void LeftClick(bool value)
    {
        if (SpecialPower.isLaserSpecial && curentColom != -1)
            NewGridSpawner.instance.gridRowsContainer.LaserTiledestroy(currentRow, curentColom - 1, 3);
        isLeft = value;
        CameraPan._instance.CameraReset();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            // Clearing the flags on focus loss keeps a button whose release was never received
            // from moving the player once focus returns.
            ReleaseAllKey();
        }
    }

    public void ReleaseAllKey()
    {
        isUp = false;
        isDown = false;
        isLeft = false;
        isRight = false;
    }
    //=======================================================================================

    public void BackgroundScroll(float scrollValue)
    {
        // The four layers scroll at factors that each grow by 1.5 times. A scrollValue of 10 gives
        // U offsets of 0.054, 0.081, 0.1215 and 0.1822.
        mainBgMat.SetTextureOffset("_MainTex", new Vector2(scrollValue * 0.0054f, 0));
        layer1Mat.SetTextureOffset("_MainTex", new Vector2(scrollValue * 0.0081f, 0));
        layer2Mat.SetTextureOffset("_MainTex", new Vector2(scrollValue * 0.01215f, 0));
        layer3Mat.SetTextureOffset("_MainTex", new Vector2(scrollValue * 0.01822f, 0));
    }

    public void TeleportPlayer(int teleportIndex)
    {
        // Index 0 uses the stored travel point and column. Any other index builds the position
        // from travelPosIndex and the grid's player Y.
        if (teleportIndex == 0)
        {
            transform.position = playerTravelPosition.playerTravelPoinSet;
            if (playerTravelPosition.teleportColomIndex <= 50)
            {
                // Both branches give column minus 50 as the background offset, so column 30 gives
                // -20, column 70 gives 20, and column 50 is the unscrolled origin.
                currentBgPos.x = -(50-playerTravelPosition.teleportColomIndex);
                bgPos = currentBgPos;
                BackgroundScroll(-(50 - playerTravelPosition.teleportColomIndex));
                NewGridSpawner.instance.loadObjectForGamePlay.SetActive(true);
                Invoke("GetColomAndRowIndex", 0.5f);
            }
            else
            {
                currentBgPos.x = (playerTravelPosition.teleportColomIndex - 50);
                bgPos = currentBgPos;
                BackgroundScroll(playerTravelPosition.teleportColomIndex - 50);
                NewGridSpawner.instance.loadObjectForGamePlay.SetActive(true);
                Invoke("GetColomAndRowIndex", 0.5f);
            }
        }
        else
        {
            // This branch also resets the heat layers before the delayed index update.
            transform.position = new Vector3(playerTravelPosition.travelPosIndex * moveValue, NewGridSpawner.playerYpos, 0);
            currentBgPos.x = -(50 - playerTravelPosition.travelPosIndex);
            bgPos = currentBgPos;
            BackgroundScroll(-(50 - playerTravelPosition.travelPosIndex));
            NewGridSpawner.instance.loadObjectForGamePlay.SetActive(true);
            GuiManage.instance.ResetHeatLayers();
            Invoke("GetColomAndRowIndex", 0.5f);
        }
    }

    private void GetColomAndRowIndex()
    {
        // Runs half a second after a teleport, reading currentRow as it stands then. Row 3 passes
        // (3 + 1) * 5 = 20.
        GuiManage.instance.TeleportPlayerOverheatLimitShow((currentRow+1) * 5);
        NewGridSpawner.instance.loadObjectForGamePlay.SetActive(false);
    }

    public void PlayerBackSetFromMaze(Vector3 pos)
    {
        transform.position = pos;
        // Setting the target to the same point means that, if isMove is 1, the next Update arrives
        // immediately instead of sliding toward the previous target.
        targetPosition = pos;
    }

    public void playerPosSet()
    {
        playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[0];
        playerCollider.transform.eulerAngles = new Vector3(0, 0, -90);
        playerParicle.transform.eulerAngles = new Vector3(-145, -90, 90);
        currentBgPos = Vector3.zero;
        bgPos = currentBgPos;
        BackgroundScroll(0);
    }

    public void MoveToMazeGrid()
    {
        transform.position = MazeGridSpawner._instance.GridStartPos[specialPowerManage.mazeLevelNo].transform.position;
        // The maze start cell is stored as x for the row and y for the column in gridRowColValue.
        MazecurrentRow = (int)MazeGridSpawner._instance.gridRowColValue[specialPowerManage.mazeLevelNo].x;
        MazecurentColom = (int)MazeGridSpawner._instance.gridRowColValue[specialPowerManage.mazeLevelNo].y;
    }

    public void BackGroundReset()
    {
        currentBgPos = Vector3.zero;
        bgPos = currentBgPos;
        BackgroundScroll(0);
    }

    public void PlayerSPChange(int index)
    {
        switch (index)
        {
            // Maps the isDrill direction codes to the sprite order used in Update: 1 uses index 2,
            // 2 uses 1, 3 uses 0, 4 uses 3. Other codes leave the sprite unchanged.
            case 1: playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[2]; break;
            case 2: playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[1]; break;
            case 3: playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[0]; break;
            case 4: playerSprite.sprite = playerUpgradeSP[playerUpgradeIndex].playerMovingSprites[3]; break;
        }
    }
}

[Serializable]
public class playerUpgradeSprites
{
    /// <summary>
    /// Sprites for one upgrade level, ordered left, right, down, up.
    /// </summary>
    public Sprite[] playerMovingSprites;
}
