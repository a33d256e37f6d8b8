/*
 * One tile of the reveal board. It shows an edge-shaped cover sprite and reports taps to the board
 * through the callback given to InitFromController. On reveal it plays a one-second fade, spin and
 * shrink of its cover.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_PicReveal_JigsawPiece : MonoBehaviour
{
    private float timerMax = 1f;
    
    [SerializeField] private Image pieceImage;
    [SerializeField] private Sprite[] pieceSprites;
    [SerializeField] public CanvasGroup canvasGroup;
    [SerializeField] public GameObject innerGO;
    [SerializeField] public UI_PicReveal_JigsawPieceInner innerScript;

    public int index;
    
    public bool isRevealed;
    
    /// <summary>
    /// 0 is idle, 1 is animating the reveal and 2 is finished; only the state-1 branch in Update
    /// does work.
    /// </summary>
    private int state;
    private float timer;
    private Action<UI_PicReveal_JigsawPiece> action;

    public void InitFromController(int type, int _index, int _x, int _y, Action<UI_PicReveal_JigsawPiece> _action)
    {
        index = _index;
        action = _action;
        
        innerGO.SetActive(true);

        pieceImage.sprite = pieceSprites[type];

        UIHelper.AddButton(innerScript.button, ButtonClicked);

        isRevealed = false;

        canvasGroup.alpha = 1f;

        state = 0;
    }
    
    public void SetInitiallyRevealed()
    {
        // Removes the Button component so the tile can no longer be tapped.
        Destroy(innerScript.button);
        innerGO.SetActive(false);
        isRevealed = true;
        canvasGroup.alpha = 1;
    }

    void ButtonClicked()
    {
        action(this);
    }

    public void StartReveal()
    {
        Destroy(innerScript.button);
        // isRevealed is set at once, before the animation, so the board's all-revealed check
        // counts this tile immediately.
        isRevealed = true;
        state = 1;
        timer = 0;
    }
    
    void Update()
    {
        if (state == 1)
        {
            timer += Time.deltaTime;

            if (timer >= timerMax)
            {
                // Clamping to timerMax makes the last frame use the end values exactly.
                timer = timerMax;
                state = 2;
                innerGO.SetActive(false);
            }

            // The ScaleTo calls take timer over 0..timerMax to alpha 1→0, z-rotation 0→720 degrees
            // (two turns) and scale 2→0.5.
            float a = TNUtils.ScaleTo(1, 0, 0, timerMax, timer);
            float z = TNUtils.ScaleTo(0, 720, 0, timerMax, timer);
            float v = TNUtils.ScaleTo(2, .5f, 0, timerMax, timer);
            canvasGroup.alpha = a;
            innerGO.transform.localRotation = Quaternion.Euler(0, 0, z);
            innerGO.transform.localScale = new Vector3(v,v, 1);
        }
    }
}
