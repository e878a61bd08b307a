/*
 * Resizes grid cells so the children fill this RectTransform. One axis gets a fixed count from
 * m_Column or m_Row, and the other is derived from the child count. cellSize is recomputed on
 * every horizontal layout pass, and GridLayoutGroup then places the children with it.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Layout/Auto Grid Layout Group", 152), ExecuteInEditMode]
public class AutoGridLayout : GridLayoutGroup
{
	[SerializeField] public bool m_IsColumn;
	[SerializeField] public int m_Column = 1;
	[SerializeField] public int m_Row = 1;

	/// <summary>
	/// Called by the layout system.
	/// </summary>
	public override void CalculateLayoutInputHorizontal()
	{
		base.CalculateLayoutInputHorizontal();
		
		float columnCount = -1;
		float rowCount = -1;
		
		if (m_IsColumn)
		{
			columnCount = m_Column;
			
			if (columnCount <= 0)
			{
				columnCount = 1;
			}
			
			// This is float division, so the ceiling rounds up a partial row: 7 children in 3
			// columns give 3 rows.
			rowCount = Mathf.CeilToInt(this.transform.childCount / columnCount);
		}
		else
		{
			rowCount = m_Row;
			
			if (rowCount <= 0)
			{
				rowCount = 1;
			}
			
			columnCount = Mathf.CeilToInt(this.transform.childCount / rowCount);
		}
		
		float height = rectTransform.rect.height - (rowCount - 1) * spacing.y - (padding.top + padding.bottom);
		float width = rectTransform.rect.width - (columnCount - 1) * spacing.x - (padding.right + padding.left);
		
		Vector2 size = new Vector2(width / columnCount, height / rowCount);
		cellSize = size;
	}
}
