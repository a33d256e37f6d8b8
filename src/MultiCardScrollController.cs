/*
 * Clicking this object's collider toggles between two slots and flips the arrow, while Update
 * eases the card holder's local x toward that slot's entry in yPositions and hides the help info
 * after ten seconds.
 */
using UnityEngine;

public sealed class MultiCardScrollController : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer arrowSprite;

    [SerializeField]
    private GameObject cardHolderGO;

    [SerializeField]
    private float[] yPositions;

    [SerializeField]
    private GameObject helpInfoGO;

    private float helpInfoTimer;

    private int positionIndex;

    private void Start()
    {
        SetPos(0);
        helpInfoGO.SetActive(true);
        helpInfoTimer = 10f;
    }

    private void OnMouseDown()
    {
        if (positionIndex == 0)
        {
            SetPos(1);
        }
        else
        {
            SetPos(0);
        }
    }

    private void SetPos(int pos)
    {
        positionIndex = pos;
        arrowSprite.flipY = (pos == 0);
    }

    private void Update()
    {
        helpInfoTimer -= Time.deltaTime;
        if (helpInfoTimer < 0f)
        {
            // A huge timer value keeps the hide branch from running again for roughly 11.5 days of
            // play.
            helpInfoTimer = 999999f;
            helpInfoGO.SetActive(false);
        }

        float targetX = yPositions[positionIndex];
        Vector3 pos = cardHolderGO.transform.localPosition;
        // The step is the gap times deltaTime times 10: at 0.02 seconds per frame, a gap of 100
        // closes by 20 this frame.
        pos.x += (targetX - pos.x) * Time.deltaTime * 10f;
        cardHolderGO.transform.localPosition = pos;
    }
}
