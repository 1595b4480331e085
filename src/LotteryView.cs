/*
 * Runs a daily prize wheel. OnInit resets the day's ten draws and one free draw when the stored
 * day of year differs from today. Draw picks a reward slot from the LotteryRatio thresholds, then
 * starts the spin, either at once for the free draw or after a rewarded video. When the spin ends,
 * OnDrawFinished grants a card package for even slots or coins for odd slots. isDrawing blocks
 * closing and new draws while the wheel turns.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LotteryView : BaseView
{
    private Button closebtn;
    private Button cancelbtn;
    private Button drawbtn;
    private Text times;
    private GameObject adicon;

    private Transform select;

    /// <summary>
    /// Set when the spin starts and cleared when its final tween completes.
    /// </summary>
    private bool isDrawing = false;
    private int rewardIndex = 0;

    /// <summary>
    /// Maps an even slot divided by two to a package id; slot 4 gives packageIndex[2], which is
    /// package 0.
    /// </summary>
    private int[] packageIndex = new int[] { 2, 1, 0, 3 };

    private void Awake()
    {
        closebtn = this.GetChildComponent<Button>("root/closebtn");
        closebtn.onClick.AddListener(() =>
        {
            if (isDrawing)
                return;

            Destroy(true, true);
        });

        cancelbtn = this.GetChildComponent<Button>("root/cancel");
        cancelbtn.onClick.AddListener(() =>
        {
            if (isDrawing)
                return;

            // Unlike the close button, cancel also asks for red points to be refreshed.
            Destroy(true, true);
            Singleton<UINotify>.Get().SendNotification(UIEvent.UpdateRedPoint);
        });

        drawbtn = this.GetChildComponent<Button>("root/drawbtn");
        drawbtn.onClick.AddListener(() =>
        {
            Draw();
        });

        times = this.GetChildComponent<Text>("root/times");
        adicon = GetChild("icon", drawbtn.gameObject, true);

        select = GetChild("root/select").transform;
    }

    protected override void ViewBind()
    {
        base.ViewBind();

        RegisterAction(typeof(LotteryViewAction).Name);
    }

    protected override void OnInit()
    {
        // The reset compares only the day-of-year number with the stored one.
        if (Singleton<DataManager>.Get().LotteryTime != System.DateTime.Now.DayOfYear)
        {
            Singleton<DataManager>.Get().LotteryTime = System.DateTime.Now.DayOfYear;
            Singleton<DataManager>.Get().LotteryTimes = 10;
            Singleton<DataManager>.Get().FreeLottery = true;
        }

        times.text = Singleton<DataManager>.Get().LotteryTimes + "/10";
        // The ad icon shows once the free draw has been used, because later draws need a video.
        adicon.SetActive(!Singleton<DataManager>.Get().FreeLottery);
    }

    private void Draw()
    {
        // The click sound plays even when the draw is refused below.
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySound(Audio_Type_Enum.Audio_Type_Click);

        if (isDrawing)
            return;

        if (Singleton<DataManager>.Get().LotteryTimes <= 0)
            return;

        // LotteryRatio is read as ascending thresholds, and the first one above rand wins; with
        // thresholds 0.1 and 0.3, a rand of 0.25 selects slot 1. If no threshold is above rand,
        // rewardIndex keeps its previous value.
        float rand = Random.Range(0f, 1f);
        for (int i = 0; i < Singleton<DataManager>.Get().LotteryRatio.Length; i++)
        {
            if (rand < Singleton<DataManager>.Get().LotteryRatio[i])
            {
                rewardIndex = i;
                break;
            }
        }

        if (Singleton<DataManager>.Get().FreeLottery)
        {
            Singleton<DataManager>.Get().FreeLottery = false;
            OnDrawStarted();
        }
        else
        {
            SingletonMonoBehaviour<AdManager>.Get().PlayRewardVideo(() =>
            {
                OnDrawStarted();
            });
        }
    }

    private void OnDrawStarted()
    {
        // The draw is charged only here, when the spin actually begins.
        Singleton<DataManager>.Get().LotteryTimes--;
        times.text = Singleton<DataManager>.Get().LotteryTimes + "/10";

        isDrawing = true;

        // The first tween spins seven full turns clockwise in 3 s. The second, delayed 3 s, eases
        // onto the slot at -45° per index across eight slots; slot 3 ends at -135°.
        select.DORotate(Vector3.forward * -360 * 7, 3, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        select.DORotate(Vector3.forward * (-45 * rewardIndex), 1, RotateMode.FastBeyond360).SetEase(Ease.OutQuad).SetDelay(3f).OnComplete(() =>
        {
            OnDrawFinished();
        });
    }

    private void OnDrawFinished()
    {
        isDrawing = false;

        // Even slots hold card packages; odd slots hold coin amounts.
        if (rewardIndex == 0 || rewardIndex == 2 || rewardIndex == 4 || rewardIndex == 6)
        {
            Singleton<UIManager>.Get().CreateView(UI_Type_Enum.E_OpenPackage);
            Singleton<UINotify>.Get().SendNotification(UIEvent.OpenPackage, packageIndex[rewardIndex / 2], Singleton<DataManager>.Get().GetCardPackageReward(packageIndex[rewardIndex / 2]));
            Singleton<UINotify>.Get().SendNotification(UIEvent.UpdateCard);
        }
        else
        {
            int coin = 0;
            switch (rewardIndex)
            {
                case 1:
                    coin = 1500;
                    break;
                case 3:
                    coin = 300;
                    break;
                case 5:
                    coin = 700;
                    break;
                case 7:
                    coin = 400;
                    break;
            }
            Singleton<DataManager>.Get().Coin += coin;
            Singleton<UINotify>.Get().SendNotification(UIEvent.UpdateCoin);
            Singleton<FxManager>.Get().SpawnFx(Singleton<UIManager>.Get().UIData.Fx_Reward);
        }

        // The free draw may just have been used, so the ad icon is refreshed.
        adicon.SetActive(!Singleton<DataManager>.Get().FreeLottery);
    }
}
