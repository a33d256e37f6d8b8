/*
 * Holds one caller voice's audio clips, serialized for the Inspector. Its methods pick clips for a
 * drawn number, its column letter, the size of a bingo, or a random "get ready" line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public sealed class CallerSFX
{
    [SerializeField] public string id;
    [SerializeField] public List<AudioClip> numbers;
    [SerializeField] public AudioClip singleBingo;
    [SerializeField] public AudioClip doubleBingo;
    [SerializeField] public AudioClip tripleBingo;
    [SerializeField] public AudioClip superBingo;
    [SerializeField] public AudioClip[] getReadys;

    [SerializeField] public AudioClip[] bingoLetters;
    [SerializeField] public float[] bingoLettersLengths;

    public AudioClip GetBingoLetter(int numberIndex)
    {
        // Groups the number index into blocks of 15: indices 0 to 14 give letter 0, 15 to 29 give
        // letter 1, and 74 gives letter 4.
        int letterIndex = numberIndex / 15;
        return bingoLetters[letterIndex];
    }

    public float GetBingoLetterLength(int numberIndex)
    {
        int letterIndex = numberIndex / 15;
        // Reads the parallel array bingoLettersLengths with the same index as GetBingoLetter, so
        // both arrays must line up.
        return bingoLettersLengths[letterIndex];
    }

    public AudioClip GetNumberAudio(int numberIndex)
    {
        return numbers[numberIndex];
    }

    public AudioClip GetBingo(int bingoType)
    {
        // 0, 1 and 2 map to single, double and triple; any other value, negative ones included,
        // gets the super clip.
        if (bingoType == 0)
        {
            return singleBingo;
        }
        else if (bingoType == 1)
        {
            return doubleBingo;
        }
        else if (bingoType == 2)
        {
            return tripleBingo;
        }
        return superBingo;
    }

    public AudioClip GetRandomGetReady()
    {
        // Passes the last valid index as the upper bound of TNRandom.RandBetweenInt.
        return getReadys[TNRandom.RandBetweenInt(0, getReadys.Length-1)];
    }

    public override string ToString()
    {
        return id;
    }
}
