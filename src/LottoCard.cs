/*
 * Sets up a card of five numbers drawn from 0 to 89 and shows a count of remaining goes, which
 * Update redraws every frame.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public sealed class LottoCard : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro[] numberTexts;

    [SerializeField]
    private TextMeshPro numGoesText;

    [SerializeField]
    private GameObject cardGO;

    private int numGoesRemaining;
    private List<int> numbers;

    private void Start()
    {
        cardGO.SetActive(true);

        // The pool holds 0 to 89 inclusive; after TNUtils.Shuffle reorders it, the first five
        // entries become the card, so numberTexts needs at least five elements.
        List<int> allNumbers = new List<int>();
        for (int i = 0; i < 90; i++)
        {
            allNumbers.Add(i);
        }
        TNUtils.Shuffle(allNumbers, 1000);
        numbers = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            numbers.Add(allNumbers[i]);
        }

        for (int i = 0; i < 5; i++)
        {
            numberTexts[i].text = numbers[i].ToString();
        }
        numGoesRemaining = 5;
    }

    private void Update()
    {
        numGoesText.text = numGoesRemaining.ToString();
    }
}
