/*
 * Shows a one-button message box. SetText fills the text, and OK runs the optional callback, then
 * destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_PopUI : MonoBehaviour
{
    public Button okBtn;
    public Text text;

    string TAG = "PopUI";
    Callback popCallBack;


    private void Awake()
    {
        gameObject.SetActive(true);
        // Until SetCallBack runs, popCallBack is null, so OK only closes the popup.
        okBtn.onClick.AddListener(() =>
        {
            if (popCallBack != null)
                popCallBack();
            Close();

        });
        
    }

    void Close()
    {
        Destroy(gameObject);
    }


    public void SetText(string str)
    {
        // A null or empty string destroys the popup at once instead of showing a blank box.
        if (str == null || str == string.Empty) {
            Debug.LogWarning(TAG +" 传入了空字符串");
            Close();
        }else {
            Debug.Log(TAG+" 传入了 "+str);
            text.text = str;
        }
        
    }


    /// <summary>
    /// Calling this again replaces the earlier handler; only the latest one runs.
    /// </summary>
    public void SetCallBack(Callback back)
    {
        popCallBack = back;

        // Clears the listener added in Awake, so the button keeps only this handler.
        okBtn.onClick.RemoveAllListeners();
        okBtn.onClick.AddListener(() =>
        {
            if(popCallBack != null)
                popCallBack();
            Close();
        });
    }


}
