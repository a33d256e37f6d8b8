/*
 * Holds the UI references for one land entry and loads its map image. The quest path is built with
 * index*2 as its first argument, so item 1 asks for base 2, and "map" is appended. The loaded JPEG
 * becomes the entry's texture.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_QuestSelectionItem : MonoBehaviour
{
    [SerializeField] public Button button;
    [SerializeField] public GameObject lockGO;
    [SerializeField] public RawImage selectionImage;
    [SerializeField] public TextMeshProUGUI infoText;
    [SerializeField] public TextMeshProUGUI titleText;
    [SerializeField] public GameObject meterGO;
    [SerializeField] public TextMeshProUGUI meterText;
    [SerializeField] public Image meterIcon;
    [SerializeField] public Image meterFillImage;



    public int index;

    public void LoadImage()
    {
        var path = GameVars.bingo.GetQuestFilePathBase(index*2, 0) + "map";
        ImageLoader.Inst().LoadJpeg(path: path, action: delegate (Texture2D t)
        {
            selectionImage.texture = t;
        });
    }

}
