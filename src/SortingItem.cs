/*
 * Places the active children of this transform in a grid centred on it, choosing rows and columns
 * from how many are active. It runs when enabled, when values change in the editor, and from
 * GamePlay.Sort after bottles are added or rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// -> سازماندهی آیتم ها در صفحه.<- 
/// </summary>
public class SortingItem : MonoBehaviour
{
    public int maxRow = 5;

    public float width = 5;

    private int rows = 2;               // تعداد سطرهای شبکه
    private int columns = 3;            // تعداد ستون‌های شبکه

    [Header("فاصله و اندازهٔ خانه\u200cها")]
    public Vector2 cellSize = new Vector2(1f, 1f);
    public Vector2 spacing = new Vector2(0.25f, 0.25f);

    [Header("مبدأ شبکه")]
    public bool originX = true;
    public bool originY = true;

    private List<Transform> transforms;

    public void OnEnable()
    {
        Sort();
    }

    [ContextMenu("-> Sort")]
    public void Sort()
    {
        if (transform.childCount == 0)
            return;

        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf)
                count++;

        // A single row keeps the cell width of a full row. For example, maxRow 5, width 5 and 3
        // items gives cells 1 wide, so the items do not spread out.
        if (count <= maxRow)
        {
            rows = 1;
            columns = count;
            cellSize.x = width / maxRow;
        }
        else if (count <= maxRow * 2)
        {
            rows = 2;
            columns = maxRow;
            cellSize.x = width / columns;
        }
        else if (count <= maxRow * 3)
        {
            rows = 3;
            columns = maxRow;
            cellSize.x = width / columns;
        }
        else if (count <= 18)
        {
            rows = 3;
            columns = 6;
            cellSize.x = width / columns;
        }
        else if (count <= 21)
        {
            rows = 3;
            columns = 7;
            cellSize.x = width / columns;
        }
        else
        {
            rows = 3;
            columns = count / 3 + 1;
            cellSize.x = width / columns;
        }

        // طول و عرض کل شبکه بر اساس اندازه و فاصله‌ها
        float gridWidth = (columns - 1) * (cellSize.x + spacing.x);
        // Spans from the first cell centre to the last, so gridOrigin puts the middle of the grid
        // on this transform.
        float gridHeight = (rows - 1) * (cellSize.y + spacing.y);

        // مبدأ شبکه
        Vector3 gridOrigin = new Vector3(originX ? -gridWidth * 0.5f : 0, originY ? gridHeight * 0.5f : 0, 0);

        int index = 0;
        // Positions the active children in order; inactive children take no cell.
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
                continue;

            int row = index / columns;
            int column = index % columns;

            // Stops once a child would fall below the last row; any children after it keep their
            // old positions.
            if (row >= rows)
                return;

            float newX = column * (cellSize.x + spacing.x);
            // Rows are placed downward from the top row.
            float newY = -row * (cellSize.y + spacing.y); // قرینه کردن عمودی برای شروع از بالا
            child.localPosition = new Vector3(newX, newY, child.localPosition.z) + gridOrigin;

            index++;
        }
    }

    public void OnValidate()
    {
        Sort();
    }
}
