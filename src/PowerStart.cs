/*
 * Shows a power button while the player's collider overlaps a power tile, and activates the power
 * when the button is clicked. powerIndex, set through PowerImageSet, chooses one of five powers on
 * SpecialPower. After use, the tile is told it has been used and its trigger collider is turned
 * off.
 */
using UnityEngine;

public class PowerStart : MonoBehaviour
{
    public int powerIndex;
    public GameObject buttonObject;
    private NewGridTile parentTile;
    public BoxCollider2D boxCollider;

    //=======================================================================================

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only colliders on layer 10 show or hide the button. Leaving the trigger hides it again,
        // so it is visible only during overlap.
        if(other.gameObject.layer==10)
        {
            buttonObject.SetActive(true);
        }
    }
    //=======================================================================================

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 10)
        {
            buttonObject.SetActive(false);
        }
    }

    //=======================================================================================

    public void PowerImageSet(int powerNo)
    {
        powerIndex = powerNo;
    }

    //=======================================================================================

    public void SpecialPowerClick()
    {
        // Codes 0 to 4 choose sonar, laser, resource upgrade, maze and super charge. Any other
        // value runs no power but still consumes the tile below.
        switch (powerIndex)
        {
            case 0:
                SpecialPower._instance.SonarSpecialPower();
                break;
            case 1:
                SpecialPower._instance.LaserSpecialPower();
                break;
            case 2:
                SpecialPower._instance.UpgradeResourcesToNextLevel();
                break;
            case 3:
                SpecialPower._instance.MazeSpecialPower();
                break;
            case 4:
                SpecialPower._instance.SuperChargeSpecialPower();
                break;
        }
        buttonObject.SetActive(false);
        // GetComponentInParent searches this object first, then its ancestors, for the owning
        // tile.
        parentTile = GetComponentInParent<NewGridTile>();
        parentTile.UseSpecialPower();
        // Turning off the collider stops further enter and exit events, so the button cannot
        // reappear for a used tile.
        boxCollider.enabled = false;
    }
    //=======================================================================================
}
