/*
 * Picture-reveal board: a square grid of jigsaw pieces covers the current picture, and each tap
 * spends one owned puzzle piece to uncover a tile. Revealed indices are appended to
 * GameVars.bingo's list for the current image, so a rebuilt board restores them. When every tile
 * is uncovered, the image counter advances, progress is saved, a "revealed" overlay shows for two
 * seconds and the board is rebuilt for the next picture. Pictures are numbered 0–19; from 20 on no
 * board is built and picture 19 stays displayed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_PicReveal : MonoBehaviour
{
    [SerializeField] private UI_PicReveal_JigsawPiece piecePrefab;
    [SerializeField] private GridLayoutGroup grid;
    [SerializeField] private int boardWidth;
    [SerializeField] private int boardHeight;
    [SerializeField] private Vector2 gridCellSize;
    [SerializeField] private TextMeshProUGUI picksLeftText;
    [SerializeField] private RawImage imagePanel;
    [SerializeField] private GameObject pictureRevealedGO;
    [SerializeField] private Button closeButton;
    [SerializeField] private Button applyAllButton;

    private List<UI_PicReveal_JigsawPiece> pieces = new List<UI_PicReveal_JigsawPiece>();
    private int width;
    
    void Start()
    {
        // The panel starts hidden and centred; InitFromController activates it.
        gameObject.SetActive(false);
        transform.localPosition = new Vector3(0,0,0);
        pictureRevealedGO.SetActive(false);
    }
    
    public void InitFromController()
    {
        gameObject.SetActive(true);
        
        // Pieces are built before the image loads. The close button starts hidden, and Update
        // decides each frame whether to show it.
        AddPieces();
        SetCorrectImage();
        pictureRevealedGO.SetActive(false);
        
        UI_Animator.StartAllRecursive(this);
        
        UIHelper.AddButton(closeButton, CloseButtonPressed);
        UIHelper.AddButton(applyAllButton, ApplyAllButtonPressed);
        closeButton.gameObject.SetActive(false);
    }

    void ApplyAllButtonPressed()
    {
        StartCoroutine(ApplyAllCR());
    }

    /// <summary>
    /// Reveals unrevealed pieces one per frame; once no puzzle pieces are left, PiecePressed does
    /// nothing for the rest. The button returns only if the close button has not appeared in the
    /// meantime.
    /// </summary>
    IEnumerator ApplyAllCR()
    {
        applyAllButton.gameObject.SetActive(false);
        Debug.Log("ApplyAllButtonPressed");

        foreach (var piece in pieces)
        {
            if (!piece.isRevealed)
            {
                PiecePressed(piece);
                yield return new WaitForEndOfFrame();
            }
        }

        if (!closeButton.gameObject.activeInHierarchy)
        {
            applyAllButton.gameObject.SetActive(true);
        }
    }

    void CloseButtonPressed()
    {
        gameObject.SetActive(false);
        UI_LevelOver.nextState = UI_LevelOver.NextState.None;
    }

    /// <summary>
    /// Close is offered when no puzzle pieces remain or when the image index reaches 19, the last
    /// picture.
    /// </summary>
    void UpdateCloseButton()
    {
        var show = false;
        
        if (GameVars.bingo.saveState.numPuzzlePiecesOwned == 0)
        {
            show = true;
        }

        if (GameVars.bingo.GetCurrentImageBeingRevealed() >= 19)
        {
            show = true;
        }
        
        closeButton.gameObject.SetActive(show);
    }

    void SetCorrectImage()
    {
        int currentImageBeingRevealed = GameVars.bingo.GetCurrentImageBeingRevealed();
        // Clamps to the last picture, so once all 20 are finished, picture 19 stays on screen.
        if (currentImageBeingRevealed >= 20)
        {
            currentImageBeingRevealed = 19;
        }
        string texturePath = GameVars.bingo.GetCurrentQuestFilePathBase() + currentImageBeingRevealed;
        ImageLoader.Inst().LoadJpeg(texturePath, LoadImageCB);
    }
    
    public void LoadImageCB(Texture2D texture)
    {
        imagePanel.texture = texture;
    }
    
    void AddPieces()
    {
        // Past the last picture, the existing board is left as it is.
        if (GameVars.bingo.GetCurrentImageBeingRevealed() >= 20) return;
        
        // Old pieces are destroyed before the new board is laid out; Destroy takes effect at the
        // end of the frame.
        var existingButtons = grid.GetComponentsInChildren<UI_PicReveal_JigsawPiece>();
        foreach (UI_PicReveal_JigsawPiece button in existingButtons)
        {
            Destroy(button.gameObject);
        }
        
        pieces = new List<UI_PicReveal_JigsawPiece>();

        // w is the side length for this picture, giving w×w pieces.
        int w = GlobalDatabase.GetAsset().pictureRevealSizes[GameVars.bingo.GetCurrentImageBeingRevealed()];

        width = w;

        grid.constraintCount = w;

        // Integer division: boardWidth 800 and w 5 give cells of 160.
        grid.cellSize = new Vector2(boardWidth / w, boardHeight / w);

        // Shrinks the prefab to fit a cell: with gridCellSize.x 200, boardWidth 800 and w 5,
        // unitsPerCell is 1.25 and scale is 0.8, so 200 becomes 160.
        float unitsPerCell = (gridCellSize.x / boardWidth) * w;
        float scale = 1f / unitsPerCell;
        
        var index = 0;
        for (int y = 0; y < width; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // type picks the cover sprite by position: 0–2 for the top row (left, middle,
                // right), 3–5 for middle rows with 4 as interior, and 6–8 for the bottom row. For
                // w of 1 the single piece ends as type 2, because the right-edge test runs after
                // the left one.
                int type = 4;

                if (y == 0)
                {
                    type = 1;
                    
                    if (x == 0)
                    {
                        type = 0;
                    }
                    
                    if (x == width - 1)
                    {
                        type = 2;
                    }
                }
                else
                if (y == width - 1)
                {
                    type = 7;
                    
                    if (x == 0)
                    {
                        type = 6;
                    }
                    
                    if (x == width - 1)
                    {
                        type = 8;
                    }
                }
                else
                {
                    if (x == 0)
                    {
                        type = 3;
                    }
                    
                    if (x == width - 1)
                    {
                        type = 5;
                    }   
                }
                
                var pieceBtn = Instantiate(piecePrefab, grid.transform, true);
                pieceBtn.transform.localScale = new Vector3(scale, scale, 1);
                pieces.Add(pieceBtn);
                // index runs row-major, so a piece's index is y*w + x; this is the value saved on
                // reveal.
                pieceBtn.InitFromController(type, index, x, y, PiecePressed);
                
                pieceBtn.name = ("piece_" + x + "_" + y);

                index++;
            }
        }

        // Restores earlier reveals; saved indices beyond the new board's size are skipped.
        for (int i = 0; i < GameVars.bingo.GetCurrentImageRevealedItems().Count; i++)
        {
            int itemIndex = GameVars.bingo.GetCurrentImageRevealedItems()[i];
            if (itemIndex < pieces.Count)
            {
                pieces[itemIndex].SetInitiallyRevealed();
            }
        }
    }

    void PiecePressed(UI_PicReveal_JigsawPiece piece)
    {
        // Does nothing without puzzle pieces, so each reveal costs exactly one piece.
        if (GameVars.bingo.saveState.numPuzzlePiecesOwned <= 0) return;

        GameVars.bingo.saveState.numPuzzlePiecesOwned--;
        piece.StartReveal();
        
        UI_LevelOver.Inst().audioGroup.Play("RemovePiece");

        // StartReveal has already set isRevealed, so the check below counts this piece.
        GameVars.bingo.GetCurrentImageRevealedItems().Add(piece.index);
        
        bool allRevealed = true;
        foreach (var p in pieces)
        {
            if (!p.isRevealed)
            {
                allRevealed = false;
            }
        }

        if (allRevealed)
        {
            UI_LevelOver.Inst().audioGroup.Play("RevealPicture");

            // The counter is never raised past 20.
            if (GameVars.bingo.GetCurrentImageBeingRevealed() < 20)
            {
                GameVars.bingo.SetCurrentImageBeingRevealed(GameVars.bingo.GetCurrentImageBeingRevealed() + 1);
                GameVars.bingo.ResetCurrentImageRevealedItems();
                SaveData.LocalSaveAll();
            }
            
            StartCoroutine(RevealedOverlayCR());
        }
    }
    
    /// <summary>
    /// The new board is built only after the overlay, so the finished picture stays visible for the
    /// two seconds.
    /// </summary>
    IEnumerator RevealedOverlayCR()
    {
        pictureRevealedGO.SetActive(true);
        float delayTime = 2f;
        yield return new WaitForSeconds(delayTime);
        pictureRevealedGO.SetActive(false);
        
        AddPieces();
        SetCorrectImage();
    }

    void Update()
    {
        UpdateCloseButton();

        // Exactly 1 uses the singular string; every other count, including 0, uses the plural.
        if (GameVars.bingo.saveState.numPuzzlePiecesOwned == 1)
        {
            picksLeftText.text = "1 " + LocalizationDatabase.GetAsset().TranslateString("loctxt_pick_remaining");
        }
        else
        {
            picksLeftText.text = GameVars.bingo.saveState.numPuzzlePiecesOwned + " " + LocalizationDatabase.GetAsset().TranslateString("loctxt_picks_remaining");
        }
    }
}
