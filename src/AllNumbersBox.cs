/*
 * Builds a board of numbered box items under a holder object, one per number from 0 up to
 * maxNumbers - 1, laid out in grids according to mode, and ticks items off as numbers are called.
 * InitFromController runs the layout for the current mode. Each layout destroys the previous
 * items, creates fresh ones and records them in items in creation order, so an item's list index
 * equals its number. SetItemChecked relies on that order and needs a layout to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class AllNumbersBox : MonoBehaviour
{
		[SerializeField]
	private int mode;

	[SerializeField]
	private int maxNumbers;

	[SerializeField]
	private int numGrids;

	[SerializeField]
	private float secondLineXOffset;

	[SerializeField]
	private AllNumbersBoxItem boxItemPrefab;

	[SerializeField]
	private float boxItemScale;

	[SerializeField]
	private Vector2 itemSpacing;

	[SerializeField]
	private Vector2 gridSpacing;

	[SerializeField]
	private GameObject itemsHolderGO;

	private List<AllNumbersBoxItem> items;

	/// <summary>
	/// DestroyImmediate is used here because edit-mode destruction needs it; DestroyItems uses
	/// Destroy, which is deferred to the end of the frame.
	/// </summary>
	private void Editor_DestroyItems()
	{
		AllNumbersBoxItem[] componentsInChildren = itemsHolderGO.GetComponentsInChildren<AllNumbersBoxItem>();
		foreach (AllNumbersBoxItem allNumbersBoxItem in componentsInChildren)
		{
			UnityEngine.Object.DestroyImmediate(allNumbersBoxItem.gameObject);
		}
	}

	private void Editor_InitItems()
	{
		Editor_DestroyItems();
		InitItems();
	}

	private void DestroyItems()
	{
		AllNumbersBoxItem[] componentsInChildren = itemsHolderGO.GetComponentsInChildren<AllNumbersBoxItem>();
		foreach (AllNumbersBoxItem allNumbersBoxItem in componentsInChildren)
		{
			UnityEngine.Object.Destroy(allNumbersBoxItem.gameObject);
		}
	}

		public void InitFromController()
	{
		InitItems();
	}

	/// <summary>
	/// itemIndex is a number index, which maps straight to a list position because items were added
	/// in numeric order.
	/// </summary>
	public void SetItemChecked(int itemIndex)
	{
		items[itemIndex].SetChecked();
	}

	/// <summary>
	/// Any mode other than 0 or 1 builds nothing and leaves items as they were.
	/// </summary>
	private void InitItems()
	{
		if (mode == 0)
		{
			InitItems_Mode0();
		}
		if (mode == 1)
		{
			InitItems_Mode1();
		}
	}

	/// <summary>
	/// Each grid has three rows of five, so 15 numbers per grid. Rows step down by itemSpacing.y,
	/// each grid is shifted by gridSpacing, and the middle row is nudged by secondLineXOffset.
	/// </summary>
	private void InitItems_Mode1()
	{
		DestroyItems();
		items = new List<AllNumbersBoxItem>();
		int num = 0;
		for (int i = 0; i < numGrids; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				int num2 = 5;
				for (int k = 0; k < num2; k++)
				{
					// Once maxNumbers is reached the loops keep running but create nothing more.
					if (num >= maxNumbers)
					{
						continue;
					}
					AllNumbersBoxItem allNumbersBoxItem = UnityEngine.Object.Instantiate(boxItemPrefab, itemsHolderGO.transform, true);
					Transform transform = allNumbersBoxItem.transform;
					transform.localScale = new Vector3(boxItemScale, boxItemScale, 1f);
					float num3 = (float)k * itemSpacing.x + (float)i * gridSpacing.x;
					float num4 = (float)j * (0f - itemSpacing.y) + (float)i * gridSpacing.y;
					transform.localPosition = new Vector3(num3, num4, 0f);
					if (j == 1)
					{
						allNumbersBoxItem.transform.localPosition = new Vector3(num3 + secondLineXOffset, num4, 0f);
					}
					// The column index is num / 15; for example, number 37 gets column 2, which
					// picks the tint and text colour.
					allNumbersBoxItem.InitFromController(num, num / 15);
					items.Add(allNumbersBoxItem);
					num++;
				}
			}
		}
	}

	/// <summary>
	/// Each grid has two rows whose lengths alternate, 8 then 7 on even grids and 7 then 8 on odd
	/// grids, so every grid also holds 15 numbers.
	/// </summary>
	private void InitItems_Mode0()
	{
		DestroyItems();
		items = new List<AllNumbersBoxItem>();
		int num = 0;
		for (int i = 0; i < numGrids; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				int num2 = 8;
				if (j == 1)
				{
					num2 = 7;
				}
				if ((i & 1) == 1)
				{
					num2 = 7;
					if (j == 1)
					{
						num2 = 8;
					}
				}
				for (int k = 0; k < num2; k++)
				{
					if (num >= maxNumbers)
					{
						continue;
					}
					AllNumbersBoxItem allNumbersBoxItem = UnityEngine.Object.Instantiate(boxItemPrefab, itemsHolderGO.transform, true);
					Transform transform = allNumbersBoxItem.transform;
					transform.localScale = new Vector3(boxItemScale, boxItemScale, 1f);
					float num3 = (float)k * itemSpacing.x + (float)i * gridSpacing.x;
					float num4 = (float)j * (0f - itemSpacing.y) + (float)i * gridSpacing.y;
					transform.localPosition = new Vector3(num3, num4, 0f);
					// The shorter row is offset by secondLineXOffset: the second row on even grids
					// and the first row on odd grids.
					if ((i & 1) == 0)
					{
						if (j == 1)
						{
							allNumbersBoxItem.transform.localPosition = new Vector3(num3 + secondLineXOffset, num4, 0f);
						}
					}
					else if (j == 0)
					{
						allNumbersBoxItem.transform.localPosition = new Vector3(num3 + secondLineXOffset, num4, 0f);
					}
					allNumbersBoxItem.InitFromController(num, num / 15);
					items.Add(allNumbersBoxItem);
					num++;
				}
			}
		}
	}
}
