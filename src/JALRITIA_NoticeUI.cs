/*
 * Shows a paged notice that turns into a gift panel. Awake wires the three buttons and shows page
 * 0. The first ClickBtn press shows the second text, and the second press hides the text and
 * reveals the gift image with the close and W buttons. WBtn sends message "90" to LorbetraPay,
 * with OnGetButtonClick as the success callback and Close for the no-SDK case. On success, the
 * caller's callBack runs and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_NoticeUI : MonoBehaviour
{
    [Header("以下基本不动")]
    public Text NoticeText;
    public Button ClickBtn;
    public Button CloseBtn;
    public Button WBtn;
    public Image GiftIma;

    [Header("以下为需要导入资源")]
    [Header("公告显示的文本")]
    public string[] NoticeStr;
    [Header("按钮的图片-下一页-领取")]
    public Sprite[] ClickBtnIma;


    public Callback callBack;



    private int page;

    private string TAG = "NoticeUI";


    void Awake()
    {
        gameObject.SetActive(true);
        ClickBtn.onClick.AddListener(() =>
        {
            OnClickBtn();
        });
        CloseBtn.onClick.AddListener(() =>
        {
            Close();
        });

        WBtn.onClick.AddListener(() =>
        {
            LorbetraPay.PaySuccessCallback = OnGetButtonClick;
            LorbetraPay.NoPaySdkCallback = Close;
            LorbetraPay.Instance.u3dToJava_msg("90");
        });

        page = 0;
        // NoticeStr needs at least two entries and ClickBtnIma at least two sprites, because later
        // steps read index 1 of each.
        NoticeText.text = NoticeStr[page];
        ClickBtn.image.sprite = ClickBtnIma[page];
        SetGift(false);
    }

    private void Start()
    {
        
    }


    /// <summary>
    /// Setting page to 1 makes the increment in OnClickBtn land on case 2, so the notice jumps
    /// straight to the gift view.
    /// </summary>
    public void IsGift()
    {
        page = 1;
        OnClickBtn();

    }

    public void SetCallBack(Callback back)
    {
        callBack = back;
    }


    
    void OnClickBtn()
    {
        // page is incremented before the switch, so case 0 is never reached. A third press repeats
        // the WBtn purchase, and later presses only log.
        page++;
        switch (page)
        {
            case 0:
                Debug.LogWarning("cout is Error " + page);
                break;
            case 1:
                NoticeText.text = NoticeStr[page];
                break;
            case 2:
                NoticeText.gameObject.SetActive(false);
                ClickBtn.image.sprite = ClickBtnIma[1];
                SetGift(true);
                break;
            case 3:
                LorbetraPay.PaySuccessCallback = OnGetButtonClick;
                LorbetraPay.NoPaySdkCallback = Close;
                LorbetraPay.Instance.u3dToJava_msg("90");
                break;
            default:
                Debug.LogWarning(TAG+ " flag 出错，请检查代码");
                break;
        }
        
    }


    /// <summary>
    /// callBack may be unset; the notice still closes either way.
    /// </summary>
    void OnGetButtonClick()
    {
        if (callBack != null)
            callBack();
        Close();
    }


    void Close()
    {
        // Destroying the object removes the notice and its listeners, so each instance is used
        // only once.
        Destroy(gameObject);
    }


    void SetGift(bool show)
    {
        
        NoticeText.gameObject.SetActive(!show);
        CloseBtn.gameObject.SetActive(show);
        WBtn.gameObject.SetActive(show);
        GiftIma.gameObject.SetActive(show);
    }

}
