/*
 * Shows a loading screen whose slider follows the pre-creation of sixteen UI views, then moves on
 * to the menu. Awake starts the PreLoad coroutine, which creates one view per frame and raises
 * targetValue by 1/16 after each. Update eases the slider toward that target. The slider's change
 * listener finishes the screen once the value reaches 0.99, so the scene switch waits for the
 * animation to catch up, not only for the last view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading界面
/// </summary>
public class LoadingView : BaseView
{
    /// <summary>
    /// 预加载进度条（用作虚拟预加载）
    /// </summary>
    private Slider loading;
    /// <summary>
    /// Share of views created so far, from 0 to 1 in steps of 1/16; Update chases this value.
    /// </summary>
    private float targetValue;

    // 是否预加载完成（防止下一场景已经加载完成，但预加载进度条还未完成）
    bool isComplete = false;

    private void Awake()
    {
        // 初始化组件
        loading = this.GetChildComponent<Slider>("bottom/slider");

        // 监听进度改变
        loading.onValueChanged.AddListener((value) =>
        {
            // 等待Pre加载条完成再加载场景
            if (value >= 0.99 && !isComplete)
            {
                // 停止预加载
                StopCoroutine(PreLoad());
                // Setting the flag first keeps later value changes, which keep coming while Update
                // runs, from starting the next scene a second time.
                isComplete = true;
                OnPreLoadFinished();
            }
        });

        // 预加载启动
        StartCoroutine(PreLoad());
    }

    /// <summary>
    /// 进度条平滑动画
    /// </summary>
    private void Update()
    {
        // Lerp with Time.deltaTime covers deltaTime of the remaining gap each frame, so the slider
        // approaches the target but never quite reaches it. For example, value 0.9, target 1 and
        // deltaTime 0.02 give 0.902. This is why the listener tests 0.99 rather than 1.
        loading.value = Mathf.Lerp(loading.value, targetValue, Time.deltaTime);
    }

    /// <summary>
    /// 预加载UI
    /// </summary>
    /// <returns></returns>
    private IEnumerator PreLoad()
    {
        // The first wait lets the loading screen draw before any view creation runs.
        yield return new WaitForEndOfFrame();

        // Each step creates one view, waits a frame, then raises the target, which spreads the
        // work over sixteen frames. Adding or removing a view means changing the denominator in
        // every step so that the last target is still 1.
        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Battle);
        yield return new WaitForEndOfFrame();
        targetValue = 1f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_CardItem);
        yield return new WaitForEndOfFrame();
        targetValue = 2f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_CardInventory);
        yield return new WaitForEndOfFrame();
        targetValue = 3f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_CardPackage);
        yield return new WaitForEndOfFrame();
        targetValue = 4f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_DailyReward);
        yield return new WaitForEndOfFrame();
        targetValue = 5f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Game);
        yield return new WaitForEndOfFrame();
        targetValue = 6f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Lottery);
        yield return new WaitForEndOfFrame();
        targetValue = 7f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_MapItem);
        yield return new WaitForEndOfFrame();
        targetValue = 8f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Map);
        yield return new WaitForEndOfFrame();
        targetValue = 9f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Menu);
        yield return new WaitForEndOfFrame();
        targetValue = 10f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_OpenPackage);
        yield return new WaitForEndOfFrame();
        targetValue = 11f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Prepare);
        yield return new WaitForEndOfFrame();
        targetValue = 12f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_SignIn);
        yield return new WaitForEndOfFrame();
        targetValue = 13f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_Store);
        yield return new WaitForEndOfFrame();
        targetValue = 14f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_TimeLimitedGift);
        yield return new WaitForEndOfFrame();
        targetValue = 15f / 16f;

        Singleton<UIManager>.Get().PreCreateView(UI_Type_Enum.E_TimeLimitedPackage);
        yield return new WaitForEndOfFrame();
        // Only this final target is above the 0.99 threshold, since 15/16 is 0.9375, so the screen
        // cannot finish before the last view is created.
        targetValue = 16f / 16f;
    }

    /// <summary>
    /// 预加载完成
    /// </summary>
    private void OnPreLoadFinished()
    {
        // 加载下一个场景
        Singleton<LoadingManager>.Get().LoadNextScene("scene_menu");

        // 界面跳转
        Singleton<UIManager>.Get().CreateView(UI_Type_Enum.E_Menu);

        // 销毁Loading界面
        DestroyImmediate();
    }
}
