/*
 * Runs a seven-day sign-in panel that keeps its progress in PlayerPrefs: a count under SignNum and
 * the last sign-in date under SignData. Awake can overwrite both with inspector test values. Start
 * then loads them and clamps the count to 0..7. It hides the login object when the stored date is
 * today, and it resets the record when that date lies in another Monday-start week or all seven
 * days are done. A sign click adds at most one sign-in per day, saves it, pays that day's reward
 * and destroys the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_LoginDayUI : MonoBehaviour
{
    public const string SignNumPrefs = "SignNum";
    public const string SignDataPrefs = "SignData";

    [Header("开启测试登录")]
    [Tooltip("勾选之后会根据以下的两个参数设定签到的状态")]
    public bool IsTest = true;
    [Header("测试日期")]
    [Tooltip("格式：YYYY/MM/DD")]
    public string TestDay;
    [Header("测试已经签到次数")]
    [Tooltip("默认为0，不可超过7")]
    [Range(0, 7)]
    public int TesdSignNum = -1;

    [Header("签到按钮图标")]
    [Tooltip("0,已签到;1,签到")]
    public Sprite[] btnSprite;
    [Space]
    [Header("签到成功图标-不修改")]
    public GameObject[] signIma;
    [Header("签到按钮-不修改")]
    public Button signBtn;

    //签到次数
    int signNum;

    //签到时间记录
    DateTime today;
    /// <summary>
    /// Stays DateTime.MinValue when the key is missing or unparsable, which makes IsOneDay with
    /// today false and NeedClean true.
    /// </summary>
    DateTime beforDay;

    /// <summary>
    /// Click target wired in Start, while RefreshView restyles the separate signBtn field.
    /// </summary>
    public Button SignBtn;
    public Button CloseBtn;
    public GameObject login;

    string TAG = "SevenDayLogon";
    private void Awake()
    {
        gameObject.SetActive(true);
        if (IsTest)
        {
            PlayerPrefs.SetString(SignDataPrefs, TestDay);
            PlayerPrefs.SetInt(SignNumPrefs, TesdSignNum);
        }
    }
    // Use this for initialization
    void Start()
    {
        SignBtn.onClick.AddListener(() => { OnSignClick(); });
        CloseBtn.onClick.AddListener(() => { Close(); });
        // DateTime.Today has no time part, so later checks depend only on the calendar date.
        today = DateTime.Today;
        Debug.Log(TAG + " today is " + today.ToString());
        // GetInt returns 0 when the key is absent, so a first launch starts with no sign-ins.
        signNum = PlayerPrefs.GetInt(JALRITIA_LoginDayUI.SignNumPrefs);
        if (PlayerPrefs.HasKey(JALRITIA_LoginDayUI.SignDataPrefs))
        {
            // The parse result is not checked, and a failed parse leaves beforDay at
            // DateTime.MinValue.
            DateTime.TryParse(PlayerPrefs.GetString(JALRITIA_LoginDayUI.SignDataPrefs), out beforDay);
            Debug.Log("before" + beforDay);
        }
        // 确保存储值不超过7天
        SignIsMax();

        //签过到了
        if (IsOneDay(today, beforDay))
        {
            login.SetActive(false);
        }

        // Example: last sign-in Sunday and today Monday give different Mondays, so the count
        // resets to 0. Last Saturday and today Sunday share a Monday, so nothing resets.
        if ((NeedClean()) || ((!IsOneDay(today, beforDay)) && signNum == 7))
        {
            Debug.Log("delete");
            PlayerPrefs.DeleteKey(JALRITIA_LoginDayUI.SignNumPrefs);
            PlayerPrefs.DeleteKey(JALRITIA_LoginDayUI.SignDataPrefs);
            signNum = 0;
        }
        RefreshView();
    }

    /// <summary>
    /// 关闭自身
    /// </summary>
    void Close()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 点击签到按钮
    /// </summary>
    void OnSignClick()
    {
        // A second click on the same day skips all of this and only closes the panel.
        if (!IsOneDay(beforDay, today))
        {
            signNum++;
            beforDay = today;
            Debug.Log(TAG + " OnSignClick and SignDay "+signNum);
            // Stored as DateTime.ToString() text so that Start can TryParse it on the next launch.
            PlayerPrefs.SetString(JALRITIA_LoginDayUI.SignDataPrefs, today.ToString());
            PlayerPrefs.SetInt(JALRITIA_LoginDayUI.SignNumPrefs, signNum);
            RefreshView();
            // UserGift reads the count after the increment, so the first sign-in pays the count-1
            // reward.
            UserGift();
        }
        Close();
    }

    /// <summary>
    /// 设定UI显示的信息
    /// </summary>
    void RefreshView()
    {
        //初始化为0
        foreach (var item in signIma)
        {
            // Clears every marker first so that a count of 0 leaves none visible.
            item.SetActive(false);
        }

        //设定已经签到
        for (int i = 0; i < signNum; i++)
        {
            // Markers 0 to signNum-1 are lit, so a count of 3 shows the first three.
            signIma[i].SetActive(true);
        }

        //如果是今天已经签过到了
        if (IsOneDay(beforDay, today) && signNum > 0)
        {
            //禁用按钮
            signBtn.enabled = false;
            // Only the Button component is disabled, so the button stays visible with the done
            // sprite.
            signBtn.image.sprite = btnSprite[0];
        }
        else
        {
            //开放按钮
            signBtn.enabled = true;
            signBtn.image.sprite = btnSprite[1];
        }
    }

    /// <summary>
    /// 两个时间比较
    /// </summary>
    /// <returns>
    /// 判断t1时间是否和t2时间是同一天
    /// true yes;fase no
    /// </returns>
    bool IsOneDay(DateTime t1, DateTime t2)
    {
        // Ignores the time of day, and two MinValue dates count as the same day.
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }

    /// <summary>
    /// 传入一个时间，返回该时间的所在周的周一
    /// </summary>
    DateTime GetMonday(DateTime t)
    {
        int dayOfWeek = (int)t.DayOfWeek;//0是星期天，0-6是星期日至星期六
        if (dayOfWeek == 0)
        {
            dayOfWeek = 7;
        }
        // Example: Wednesday is 3, so AddDays(-2) gives Monday. Sunday becomes 7, so AddDays(-6)
        // gives the Monday before it.
        return t.AddDays(1 - dayOfWeek);//减法，结果是该周的周一
    }

    /// <summary>
    /// 是否需要清除记录
    /// </summary>
    bool NeedClean()
    {
        return !IsOneDay(GetMonday(today), GetMonday(beforDay));
    }

    void UserGift()
    {
        int numGold = 0;
        // Gold rises from 20 for the first sign-in to 100 for the sixth. The seventh calls
        // PlayerData.AddSkin(3) and leaves numGold at 0.
        switch (signNum)
        {
            case 1:
                numGold = 20;
                break;
            case 2:
                numGold = 30;
                break;
            case 3:
                numGold = 40;
                break;
            case 4:
                numGold = 50;
                break;
            case 5:
                numGold = 80;
                break;
            case 6:
                numGold = 100;
                break;
            case 7:
                PlayerData.AddSkin(3);
                break;
            default:
                break;
        }
        // Runs for every count, including 7 and other counts where numGold is still 0.
        PlayerData.GainGold(numGold);
        // Refreshes the gold display through the MainPanelController on the panel named Main_P.
        UIManager.Instance.GetPanel("Main_P").GetComponent<MainPanelController>().UpdateGold();
    }

    /// <summary>
    ///确保存储值在0~7天
    /// </summary>
    void SignIsMax()
    {
        if (signNum > 7)
        {
            signNum = 7;
        }
        else if (signNum < 0)
        {
            signNum = 0;
        }
        // Writes the value back even when it was already in range.
        PlayerPrefs.SetInt(JALRITIA_LoginDayUI.SignNumPrefs, signNum);
    }
}
