/*
 * Layout helpers for uGUI: resizing a grid's height to its active children, removing child
 * objects, and measuring the angle between two RectTransforms.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUtils
{
	// 自动调整grid高度，以适应内容，通常用于竖直向的滚动窗口
	public static void AutoHeight2Grid(GridLayoutGroup grid, int minRow = 1)
	{
		// Only grids filled row by row are resized; vertical-axis grids are left unchanged.
		if (grid.startAxis == GridLayoutGroup.Axis.Vertical)
			return;

		var grid_rt = grid.transform as RectTransform;
		var count = grid_rt.childCount;
		int row = 0;

		// Inactive children take no cell, so they are not counted.
		for (var i = count - 1; i >= 0; i--)
			if (!grid_rt.GetChild(i).gameObject.activeSelf)
				count--;

		if (count < 1)
		{
			row = minRow;
		}
		else
		{
			if (grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
				row = count < grid.constraintCount ? count : grid.constraintCount;
			else if (grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
				row = (count - 1) / grid.constraintCount + 1;
			else
			{
				// Columns that fit the current width: width 500, padding 10+10, spacing 10 and
				// cell 90 give (500-20+10)/100 = 4.
				var column = (int)((grid_rt.sizeDelta.x - grid.padding.left - grid.padding.right + grid.spacing.x) / (grid.cellSize.x + grid.spacing.x));
				column = column > 0 ? column : 1;
				row = (count - 1) / column + 1;
			}
		}

		// Height is padding plus rows times cell height plus spacing between rows. For 3 rows of
		// 90 with spacing 10 and padding 10+10, that is 20+270+20 = 310.
		grid_rt.sizeDelta = new Vector2(grid_rt.sizeDelta.x, grid.padding.top + grid.padding.bottom + row * grid.cellSize.y + (row > 1 ? (row - 1) * grid.spacing.y : 0));
	}

	// 清空component下的所有子节点
	public static void ClearAll(Component component, int startIndex = 0)
	{
		var parent = component.transform;

		// Runs backwards so removing a child does not shift the indices still to visit. Children
		// below startIndex are kept.
		for (int i = parent.childCount - 1; i >= startIndex; --i)
		{
			var child = parent.GetChild(i);

			// Destroy only takes effect at the end of the frame, so detaching first makes
			// childCount drop at once.
			child.SetParent(null);
			Object.Destroy(child.gameObject);
		}
	}

	// 获取origin到target 的角度
	public static float GetAngle(Component origin, Component target)
	{
		var originRT = origin.transform as RectTransform;
		var targetRT = target.transform as RectTransform;

		if (originRT == null || targetRT == null)
		{
			Debug.LogWarningFormat("错误的参数：origin.RecTTransform = {0},target.RecTTransform = {1}",originRT,targetRT);
			return 0;
		}

		var delt = targetRT.anchoredPosition - originRT.anchoredPosition;

		// This avoids dividing by a near-zero x. Straight below returns -90 and straight above
		// returns 90.
		if (Mathf.Abs(delt.x) < 1)
		{
			return delt.y < 0 ? -90 : 90;
		}

		var angle = Mathf.Atan(delt.y / delt.x) * 180 / Mathf.PI;

		// Atan only covers -90 to 90, so targets to the left are turned by 180. A delta of (-10,
		// 10) gives -45 + 180 = 135.
		if (delt.x < 0)
			return angle + 180;

		return angle;
	}
}
