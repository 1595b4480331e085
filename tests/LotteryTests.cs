/*
 * Drives the lottery view with the wheel's outcome fixed, then checks the count of draws left, the
 * wheel's angle, the coin and package rewards, and the daily reset.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class LotteryTests : GameTest
{
    static LotteryView OpenAndDraw(int slot)
    {
        // For slot 3 the cumulative chances become 0,0,0,1,1,1,1,1, so every roll lands on slot 3.
        Data.LotteryRatio = Enumerable.Range(0, 8).Select(i => i < slot ? 0f : 1).ToArray();
        LotteryView view = Open<LotteryView>(UI_Type_Enum.E_Lottery);
        Click(view, "root/drawbtn");
        return view;
    }

    [Fact]
    public void FreeDrawOnACoinSlotTurnsTheWheelThereAndPays()
    {
        LotteryView view = OpenAndDraw(3);
        Assert.Equal("9/10", Get<Text>(view, "root/times").text);
        Wait(4.1f);
        // The eight slots split 360 degrees into 45 each, so slot 3 stops at -135.
        Assert.Equal(-135, view.transform.Find("root/select").localEulerAngles.z, 2);
        Assert.True(Data.Coin == 300 && IsOpen("Fx_Reward") && Shows(view, "root/drawbtn/icon"));
    }

    [Fact]
    public void PackageSlotOpensThePackageWithTheDrawnCards()
    {
        var package = Sent(UIEvent.OpenPackage);
        OpenAndDraw(4);
        Wait(4.1f);
        int[] cards = (int[])package.Single()[1];
        // The first argument is package 0, which DataManager fills with quality C cards.
        Assert.Equal(0, package[0][0]);
        Assert.All(cards, id => Assert.Equal("C", Data.DinosaurDatas[id - 1].Quality));
        Assert.Equal(cards.Length, Data.Cards.Values.Sum());
        Assert.True(IsOpen("OpenPackageView"));
    }

    [Fact]
    public void SameDayKeepsTheCountTurningBlocksClosingNoDrawsLeftDoesNothingANewDayResets()
    {
        var redPoints = Sent(UIEvent.UpdateRedPoint);
        (Data.LotteryTime, Data.LotteryTimes) = (System.DateTime.Now.DayOfYear, 1);
        LotteryView view = OpenAndDraw(2);
        Click(view, "root/closebtn");
        Click(view, "root/cancel");
        // The view is still open because close and cancel were pressed while the wheel was
        // turning.
        Assert.True(view.gameObject.activeSelf);
        Wait(4.1f);
        Click(view, "root/drawbtn");
        Wait(4.1f);
        Click(view, "root/cancel");
        Assert.Equal(("0/10", false, 1), (Get<Text>(view, "root/times").text, view.gameObject.activeSelf, redPoints.Count));

        // Moving the saved day back by one makes today look new. Reopening then reuses the pooled
        // view and resets the count to 10/10.
        Data.LotteryTime--;
        Assert.Same(view, Open<LotteryView>(UI_Type_Enum.E_Lottery));
        Assert.Equal(("10/10", false), (Get<Text>(view, "root/times").text, Shows(view, "root/drawbtn/icon")));
    }
}
