/*
 * A tinted segment that fades in while state is 1 and out while it is 0, at speed alpha units per
 * second, writing alpha to its sprite every frame.
 */
using UnityEngine;

public sealed class PowerupHolderSegment : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sr;

    private int state = 1;
    private float alpha;
    private float speed;

    public void InitFromController(int i)
    {
        // Colour comes from the global palette by index, which must be in range; alpha is forced
        // opaque before SetEmpty starts the segment at 0.
        Color col = GlobalDatabase.GetAsset().bingoGlobalDatabase.powerupSegmentColors[i];
        col.a = 1f;
        sr.color = col;

        SetEmpty();

        speed = 3f;
    }

    public void SetEmpty()
    {
        state = 0;
        alpha = 0f;
    }

    public void SetFull()
    {
        state = 1;
        alpha = 1f;
    }

    public void StartFade()
    {
        // Unlike SetFull, this keeps the current alpha, so at speed 3 a fade from 0 takes about a
        // third of a second.
        state = 1;
    }

    private void Update()
    {
        if (state == 1)
        {
            alpha += Time.deltaTime * speed;
            if (alpha > 1f)
            {
                alpha = 1f;
            }
        }
        else if (state == 0)
        {
            alpha -= Time.deltaTime * speed;
            if (alpha < 0f)
            {
                alpha = 0f;
            }
        }

        Color col = sr.color;
        col.a = alpha;
        sr.color = col;
    }
}
