/*
 * Holds the cover's tap Button and its owning piece; the piece wires that Button and later
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PicReveal_JigsawPieceInner : MonoBehaviour
{
    [SerializeField] public Button button;
    [SerializeField] public UI_PicReveal_JigsawPiece parentGO;
}
