/*
 * Sizes a scroll content rect to fit the children of a grid layout, then resets the scroll
 * position. ClearField removes every child except the first one over several frames and then
 * recomputes the height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DynamicScrollView : MonoBehaviour
{
    public GridLayoutGroup gridLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;
    public float setWidth;

    public void SetContentHeight()
    {
        // Resizes only when the child count is an exact multiple of the column count, and then
        // adds one row. For example, 6 children in 3 columns give 6/3+1 = 3 rows, which makes the
        // height 3*cellY + 2*spacingY. Zero children also pass and give one row.
        if (gridLayout.transform.childCount % scrollContent.GetComponent<GridLayoutGroup>().constraintCount == 0)
        {
            int numRow = gridLayout.transform.childCount / scrollContent.GetComponent<GridLayoutGroup>().constraintCount + 1;
            float height = numRow * gridLayout.cellSize.y + (numRow - 1) * gridLayout.spacing.y;
            scrollContent.sizeDelta = new Vector2(setWidth, height);
        }
    }

    public void ResetHeight()
    {
        int numRow = 1;
        float height = numRow * gridLayout.cellSize.y + (numRow - 1) * gridLayout.spacing.y;
        scrollContent.sizeDelta = new Vector2(setWidth, height);
    }

    IEnumerator MoveTowardsTarget(float time, float from, float target)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        // i climbs from 0 to 1 at 1/time per second, so a time of 0.5 reaches the target in about
        // half a second. Lerp clamps any overshoot past 1.
        while (i < 1.0f)
        {
            i += rate * Time.deltaTime;
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(from, target, i);
            yield return 0;
        }
    }

    public void SetContentWidth()
    {
        // The width is kept in a local, so the setWidth field is never changed. With 4 children,
        // cell 200 and spacing 10: 4*200 + 3*10 = 830.
        float width = gridLayout.transform.childCount * gridLayout.cellSize.x + (gridLayout.transform.childCount - 1) * gridLayout.spacing.x;//kha width gridlayout te dite hobha tar cale
        scrollContent.sizeDelta = new Vector2(width, 680);
        scrollRect.horizontalNormalizedPosition = 0;
    }

    public void SetContentHeightWithMoving()
    {

        float height = gridLayout.transform.childCount * gridLayout.cellSize.y + (gridLayout.transform.childCount - 1) * gridLayout.spacing.y;
        // Width is fixed at 933. A verticalNormalizedPosition of 0 scrolls to the bottom.
        scrollContent.sizeDelta = new Vector2(933, height);
        scrollRect.verticalNormalizedPosition = 0;
    }

    public IEnumerator ClearField()
    {
        // The content needs at least one child here, because the first child is the one kept.
        GameObject StartingObject = scrollContent.GetChild(0).gameObject;

        int i = 0;
        while (i < scrollContent.childCount)
        {
            if (scrollContent.GetChild(i).gameObject != StartingObject)
            {
                // Destroy takes effect at the end of the frame. After the wait, the next child has
                // shifted into index i, so i advances only past the kept child.
                Destroy(scrollContent.GetChild(i).gameObject);

                yield return new WaitForSeconds(.2f);
            }
            else
            {
                i++;
            }
        }
        SetContentHeightWithMoving();
    }
}
