/*
 * Serialized references for a power-up help entry's icon, name and frequency texts, plus an index;
 * it declares no methods.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_Powerup_HelpBoxItem : MonoBehaviour 
{
    [SerializeField] private Image iconImage;
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private TextMeshProUGUI freqText;
    [SerializeField] private int index;
}
