/*
 * Shows a score amount at its position with z flattened to 0 and destroys itself three seconds
 * later.
 */
using TMPro;
using UnityEngine;

public sealed class Pop_BingoCardGemScorePopup : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro amountText;

    public void InitFromController(int amount)
    {
        Object.Destroy(gameObject, 3f);

        Transform tt = transform;
        Vector3 pos = tt.position;
        pos.z = 0f;
        tt.position = pos;

        amountText.text = amount.ToString();
    }
}
