/// <summary>
/// The four directions of movement: up, down, left and right.
/// </summary>
public enum eMovementDirection
{
    Up, Down, Left, Right
}
