/*
 * Keeps one long-lived instance that spawns popup, notice and purchase-tip prefabs under the
 * object tagged MainCanvas. It also collects image URL strings that arrive as one '|'-separated
 * text. ShowPop and ShowNotice first check the prefab for its script and then pass the caller's
 * callback to the new instance. SetUrl appends to ImaUrl across calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class JALRITIA_Manager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake, and later instances leave it unchanged.
    /// </summary>
    public static JALRITIA_Manager Instance = null;
    /// <summary>
    /// 资源预设
    /// </summary>
    public GameObject pfNotice;
    public GameObject pfPop;
    public GameObject successBuy;
    public GameObject failBuy;

    /// <summary>
    /// 主场景UI Canvas
    /// </summary>
    private GameObject MainCanvas;
    string TAG = "JALRITIA_Manager: ";

    /// <summary>
    /// Null until the first SetUrl call creates it.
    /// </summary>
    public List<string> ImaUrl { get; private set; }
    bool isSetUrl;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Keeps the manager alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }
        // Runs on every instance and looks up the canvas of the current scene.
        GetMainCanvas();
    }

    private GameObject GetMainCanvas()
    {
        if (MainCanvas == null)
        {
            MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
        }
        // Searches again on every call, so a canvas from a newly loaded scene is found.
        MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
        return MainCanvas;
    }

    public void ShowPop(string str, Callback callback)
    {
        // Without JALRITIA_PopUI on the prefab, nothing is spawned and the callback is dropped.
        if (pfPop.GetComponent<JALRITIA_PopUI>() == null)
        {
            Debug.LogWarning(TAG + "预制体无基本脚本");
            return;
        }
        JALRITIA_PopUI popUI = Instantiate(pfPop, GetMainCanvas().transform).GetComponent<JALRITIA_PopUI>();
        popUI.SetCallBack(callback);
        popUI.SetText(str);
    }

    public void ShowSuccessBuyTip()
    {
        Instantiate(successBuy, GetMainCanvas().transform);
    }
    public void ShowFailBuyTip()
    {
        Instantiate(failBuy, GetMainCanvas().transform);
    }


    public void ShowNotice(Callback back, int type = 0)
    {
        if (pfNotice.GetComponent<JALRITIA_NoticeUI>() == null)
        {
            Debug.LogWarning(TAG + "公告预制体无基本公告脚本");
            return;
        }
        JALRITIA_NoticeUI noticeUI = Instantiate(pfNotice, GetMainCanvas().transform).GetComponent<JALRITIA_NoticeUI>();
        noticeUI.SetCallBack(back);
        // Type 1 switches the notice into gift mode, and any other value leaves the default.
        if (type == 1)//礼包公告
        {
            noticeUI.IsGift();
        }
    }

    public void SetUrl(string str)
    {
        Debug.Log(TAG + "开始传入URL");
        if (ImaUrl == null)
        {
            ImaUrl = new List<string>();
        }
        // Example: "a|b" adds "a" and "b", and "a||b" also adds an empty string between them.
        string[] arryURL = str.Split('|');
        for (int i = 0; i < arryURL.Length; i++)
        {
            if (arryURL[i] != null)
            {
                print(TAG + " 传入URL为 " + arryURL[i]);
                // Appends without clearing, so repeated calls accumulate entries.
                ImaUrl.Add(arryURL[i]);
            }
        }
        isSetUrl = true;
    }
}
