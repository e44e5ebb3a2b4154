/*
 * Loads the named scene asynchronously with activation held back, and each frame moves a slider
 * one percent toward the load progress. The scene is activated only once the slider shows 100 and
 * LorbetraPay reports isInit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JALRITIA_LoadGame : MonoBehaviour
{
    [Header("以下控件不变")]
    [Tooltip("进度条")]
    public Slider slider;

    [Header("以下必填参数")]
    [Tooltip("需要加载的场景")]
    public string NeedLoadSceneName;



    AsyncOperation async_operation;
    /// <summary>
    /// This rises by at most one per frame, so a full bar takes at least 100 frames even when
    /// loading finishes at once.
    /// </summary>
    int shownProgress=0;
    string TAG = "JALRITIA_LoadGame: ";

    private void Start()
    {
        if (NeedLoadSceneName == null || NeedLoadSceneName==string.Empty) {
            Debug.LogError("需要加载场景名为空");
            return;

        }

        StartCoroutine(LoadScene(NeedLoadSceneName));
    }


    IEnumerator LoadScene(string scene_name)
    {
        Debug.Log(TAG + scene_name);
        async_operation = SceneManager.LoadSceneAsync(scene_name);
        async_operation.allowSceneActivation = false;
        yield return async_operation;


    }


    private void Update()
    {
        if (async_operation == null)
            return;

        int loadProgress = 0;

        // Unity holds progress at 0.9 while activation is off, so 0.9 counts as done. Below it, a
        // progress of 0.45 becomes 45 after truncation.
        if (async_operation.progress < 0.9f)
        {
            loadProgress = (int)(async_operation.progress * 100);

        }
        else {
            loadProgress = 100;
        }


        if (shownProgress < loadProgress)
        {
            shownProgress++;
        }
        slider.value = shownProgress / 100f;
        //添加广告条件
        if (shownProgress == 100 && LorbetraPay.Instance.isInit)
        {
            async_operation.allowSceneActivation = true;
        }

    }

}
