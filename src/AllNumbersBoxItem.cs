/*
 * Shows one number on the board, coloured by its column, starting in the unchecked look and
 * switching to the checked look once SetChecked is called.
 */
using UnityEngine;

public sealed class AllNumbersBoxItem : MonoBehaviour
{
		[SerializeField]
	private Color[] textColors;

	[SerializeField]
	private SpriteRenderer numberSpriteRenderer;

	[SerializeField]
	private SpriteRenderer backSpriteRenderer;

	[SerializeField]
	private GameObject enabledGO;

	[SerializeField]
	private GameObject disabledGO;

	private int numberIndex;

	/// <summary>
	/// _columnIndex indexes both the database tint array and textColors, so each needs an entry for
	/// every column in use.
	/// </summary>
	public void InitFromController(int _numberIndex, int _columnIndex)
	{
		numberIndex = _numberIndex;
		numberSpriteRenderer.sprite = GlobalDatabase.GetAsset().bingoGlobalDatabase.GetBallTextSprite(numberIndex);
		backSpriteRenderer.color = GlobalDatabase.GetAsset().bingoGlobalDatabase.numberBallBackTints[_columnIndex];
		enabledGO.SetActive(false);
		disabledGO.SetActive(true);
		numberSpriteRenderer.color = textColors[_columnIndex];
	}

	public void SetChecked()
	{
		enabledGO.SetActive(true);
		disabledGO.SetActive(false);
	}
}
