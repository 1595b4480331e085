/*
 * Checks the loading screen: one view is built each frame until there are sixteen, the slider
 * never runs ahead of that count, and then the loading view closes into scene_menu with only the
 * menu shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void BarFollowsTheViewsBuiltOneAFrameThenTheMenuOpens()
    {
        Slider slider = Get<Slider>(Object.Instantiate(Resources.Load<GameObject>("UI/LoadingView")).transform, "bottom/slider");
        for (int built = 0; built <= 16; PlayerLoop.RunFrame(), built++)
        {
            Assert.Equal(built + 1, Roots().Length);
            Assert.InRange(slider.value, 0, built / 16f);
        }
        for (int frame = 0; IsOpen("LoadingView"); frame++, PlayerLoop.RunFrame())
            Assert.InRange(slider.value, frame < 8 * 60 ? 0 : 1, 0.99f);

        Assert.Equal("scene_menu", SceneManager.GetActiveScene().name);
        Assert.Equal(16, Roots().Length);
        Assert.Equal(new[] { "MenuView" }, Roots().Where(root => root.activeSelf).Select(root => root.name));
    }
}
