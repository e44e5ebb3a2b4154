/*
 * Bridges the game and the Android activity for payments, ads and launch flags. Each u3dToJava_
 * method calls the same-named method on UnityPlayer.currentActivity through AndroidJavaObject. The
 * javaToU3d_ methods store flag strings, fire the static pay callbacks or credit gold. The
 * isShenHeBao flag changes the outgoing calls: exit quits directly, and u3dToJava_msg reports
 * success without calling Java.
 */
using UnityEngine;

public class LorbetraPay : MonoBehaviour
{
    public static LorbetraPay Instance = null;
    /// <summary>
    /// String flag set by javaToU3d_isShenHeBao. Exit and initQuest test for any value other than
    /// "0", while u3dToJava_msg tests only for "1".
    /// </summary>
    public string isShenHeBao = "0";
    public string isShowShop = "0";
    public string isShowNotice = "0";
    public string isShowAD = "0";
    /// <summary>
    /// Cleared in Awake and set by javaToU3d_InitEnd, or early in u3dToJava_initQuest when
    /// isShenHeBao is not "0".
    /// </summary>
    public bool isInit;

    /// <summary>
    /// Static so callers can set them without the instance. Both invokers skip them when they are
    /// null.
    /// </summary>
    public static Callback PaySuccessCallback;
    public static Callback NoPaySdkCallback;
    
    string TAG = "LorbetraPay";

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroys any later copy so that only the first instance persists.
            Destroy(this.gameObject);
        }
        isInit = false;
    }
    private void Start()
    {
        // Asks the Java side to initialise once the surviving instance starts.
        u3dToJava_initQuest();//游戏层初始化
    }
    
    public void u3dToJava_exit()
    {
        Debug.Log(TAG + " u3dToJava_exit");
        //退出游戏
        if (isShenHeBao != "0")
        {
            // With the flag set, the app quits itself and the Java exit is not called.
            Application.Quit();
            return;
        }
        // The using blocks dispose both Java references, and each call looks up the current
        // activity again.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_exit");
            }
        }
    }
    
    public void u3dToJava_initQuest()
    {
        Debug.Log(TAG + " u3dToJava_initQuest =JALRITIA= 游戏层初始化");
        //游戏层初始化
        if (isShenHeBao != "0")
        {
            // Marks init as done at once, and the Java call below still runs.
            isInit = true;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_initQuest");
            }
        }

    }
    
    /// <summary>
    /// 请求支付 参数为道具ID, 从0开始(0,1,2。。。)第一个道具序号为0，第二个为1，以此类推
    /// </summary>
    public void u3dToJava_msg(string str)
    {
        Debug.Log(TAG + " u3dToJava_msg == "+str);
        //str 为数字表示道具ID, 从0开始(0,1,2。。。)第一个道具序号为0，第二个为1，以此类推

        if (isShenHeBao == "1")
        {
            Debug.Log(TAG + " is ShenHeBao.");
            // Only "1" skips Java here, so other non-"0" values still send the request.
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
            return;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_msg", str);
            }
        }
    }

    //展示广告供运营用
    public void u3dToJava_showUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_showUrl " +id);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_showUrl", id);
            }
        }
    }

    //点击广告供运营用
    public void u3dToJava_clickUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_clickUrl " +id);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_clickUrl", id);
            }
        }
    }

    public void javaToU3d_setUrl(string str)
    {
        // Forwards the raw text and requires JALRITIA_Manager.Instance to exist.
        JALRITIA_Manager.Instance.SetUrl(str);
    }
    /// <summary>
    /// 支付回调
    /// fail代表支付失败
    /// 任何字符串都表示支付成功
    /// </summary>
    public void javaToU3d_back(string str)
    {
        Debug.Log(TAG + " javaToU3d_back == " + str);
        // Only "Fail" and "fail" mean failure, so any other text, such as "FAIL", runs the success
        // callback.
        if(str == "Fail" || str== "fail")
        {
            if(NoPaySdkCallback != null)
            {
                NoPaySdkCallback();
            }
        }
        else
        {
            if(PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
        }
    }

    public void javaToU3d_isShowNotice(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowNotice == "+str);
        // Stored as given, and readers compare the text.
        isShowNotice = str;
    }

    public void javaToU3d_isShowShop(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowShop == "+str);
        isShowShop = str;
    }

    public void javaToU3d_isShenHeBao(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShenHeBao == "+str);
        isShenHeBao = str;
    }
    public void javaToU3d_isShowAD(string str)
    {
        Debug.Log(TAG + "javaToU3d_haveisShowAD =="+str);
        isShowAD = str;
    }

    public void javaToU3d_InitEnd()
    {
        Debug.Log(TAG + "javaToU3d_InitEnd");
        // Marks the bridge as ready.
        isInit = true;
    }

    /// <summary>
    /// 获得金币回调
    /// </summary>
    public void javaToU3d_GetGold(string str)
    {
        Debug.Log(TAG+ " javaToU3d_GetGold == "+str);
        Debug.LogError(TAG + "这里需要补道具");

        //0=100金币,1=200金币,2=500金币,3=700金币
        int num = 0;
        // Example: "2" credits 500. Unknown text leaves num at 0, and GainGold(0) is still called.
        switch (str)
        {
            case "0":
                num = 100;
                break;
            case "1":
                num = 200;
                break;
            case "2":
                num = 500;
                break;
            case "3":
                num = 700;
                break;
            default:
                break;
        }
        PlayerData.GainGold(num);
        // Gold is added either way, and only the display refresh needs UIManager.
        if(UIManager.Instance != null)
        {
            UIManager.Instance.UpdateGoldNum();
        }
    }
}
