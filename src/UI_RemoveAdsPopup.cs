/*
 * Offers the remove-ads purchase in a popup. Show activates it, brings it to front and grows the
 * inner panel from zero to full scale over about ten fixed-update steps. Yes starts buying the
 * product id. Both buttons hide the popup by deactivating it and moving it far to the left.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_RemoveAdsPopup : MonoBehaviour
{
    [SerializeField] private Button buttonNo;
    [SerializeField] private Button buttonYes;

    [SerializeField] GameObject innerGO;
    [SerializeField] GameObject backgroundGO;

    string iapName = "remove_ads";

    public void Show()
    {
        gameObject.SetActive(true);
        StartCoroutine(AppearCR());
    }

    void NoPressed()
    {
        gameObject.SetActive(false);
        this.transform.localPosition = new Vector3(-10000, 0, 0);
    }
    void YesPressed()
    {
        IAP.Inst().BuyProductID(iapName);
        gameObject.SetActive(false);
        this.transform.localPosition = new Vector3(-10000, 0, 0);
    }

    IEnumerator AppearCR()
    {
        UIHelper.AddButton(buttonNo, NoPressed, true);
        UIHelper.AddButton(buttonYes, YesPressed, true);

        this.transform.localPosition = Vector3.zero;
        // Making it the last sibling draws it above the other children of its parent.
        this.transform.SetAsLastSibling();

        backgroundGO.SetActive(false);
        innerGO.SetActive(false);
        backgroundGO.SetActive(true);

        float scale = 0;
        do
        {
            // Scale grows by 0.1 per step and is clamped at 1, which ends the loop.
            scale += 0.1f;
            if (scale >= 1)
                scale = 1;
            innerGO.transform.localScale = new Vector3(scale, scale, scale);

            innerGO.SetActiveCached(true);
            yield return new WaitForFixedUpdate();
        } while (scale < 1);
    }
}
