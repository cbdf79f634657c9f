/*
 * Shows one alert panel with a title and body text, and hides it again. Other scripts reach it
 * through the static Instance, which Awake sets, and Start hides the panel when the scene begins.
 * A Normal alert closes itself after Constraints.AlertStayTime seconds through a coroutine. A
 * NoBalance alert stays open until HideAlertBox is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AlertManager : MonoBehaviour
{
    public static AlertManager Instance;
    [SerializeField] AlertManagerUI alertManagerUI;
    AlertTypeEnum alertTypeEnum;

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        HideAlertBox();
    }
    public void ShowAlert(AlertTypeEnum alertType, string title = "", string infotxt = "")
    {
		alertManagerUI.AlertManagerUI_ParentGo.SetActive (true);
		alertManagerUI.alertTitleTxt.text = title;
		alertManagerUI.alertInfoTxt.text = infotxt;
        if (alertType == AlertTypeEnum.Normal)
        {
            StartCoroutine(HideAlert());
        }
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(Constraints.AlertStayTime);
        HideAlertBox();
    }
    /// <summary>
    /// Clears both texts as well as hiding the panel, so the next alert never shows old text.
    /// </summary>
    public void HideAlertBox()
    {
		alertManagerUI.AlertManagerUI_ParentGo.SetActive (false);
        alertManagerUI.alertTitleTxt.text = "";
        alertManagerUI.alertInfoTxt.text = "";
    }

    public enum AlertTypeEnum
    {
        Normal,
        NoBalance
    }
    [System.Serializable]
    class AlertManagerUI
    {
        public GameObject AlertManagerUI_ParentGo;

        public Text alertTitleTxt;
        public Text alertInfoTxt;
    }

}
