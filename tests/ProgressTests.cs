/*
 * Calls GameLib's reward, ad-counter, save, load and reset routines directly on the static
 * progress in Reg. The tests check the shop and item flags, the serve counts and the name, icon
 * and size that the last unlock leaves behind.
 */
using System.IO;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void each_shop_unlocks_at_its_serve_count()
    {
        Reg.Serve_Burger = 2;
        Reg.Serve_IceCream = 1;
        Reg.Serve_Pizza = 1;
        // Two burger serves open the ice cream shop but not Black Bread, which needs 3. One ice
        // cream serve and one pizza serve open nothing, and the steps below show that each needs
        // 2.
        GameLib.checkReward();
        Assert.True(Reg.IceCreamShop);
        Assert.False(Reg.burger_bread[1]);
        Assert.False(Reg.PizzaShop);
        Assert.False(Reg.pizza_dough[1]);

        Reg.Serve_Burger = 3;
        GameLib.checkReward();
        Assert.True(Reg.burger_bread[1]);
        Assert.Equal("Black Bread", GameLib.currentNewItem);

        Reg.Serve_IceCream = 2;
        GameLib.checkReward();
        Assert.True(Reg.PizzaShop);
        Assert.Equal("Pizza Shop", GameLib.currentNewItem);

        Reg.Serve_Pizza = 2;
        GameLib.checkReward();
        Assert.True(Reg.pizza_dough[1]);
        Assert.Equal("Square Dough", GameLib.currentNewItem);
    }

    [Fact]
    public void an_unlock_fires_only_once()
    {
        Reg.Serve_Burger = 1;
        GameLib.checkReward();
        Assert.True(Reg.somethingNew);

        Reg.somethingNew = false;
        // After somethingNew is cleared, calling again with the same counts does not set it, so an
        // item that is already unlocked does not count as new.
        GameLib.checkReward();
        Assert.False(Reg.somethingNew);
    }

    [Fact]
    public void several_unlocks_in_one_call_leave_the_last_ones_name_icon_and_size()
    {
        Reg.Serve_Pizza = 5;
        // Five pizza serves cross both the dough and the sauce thresholds in one call. The name,
        // icon and size fields hold the last unlock processed, and usePicSize is a string.
        GameLib.checkReward();
        Assert.True(Reg.pizza_dough[1] && Reg.pizza_sauce[1]);
        Assert.Equal("Chili Sauce", GameLib.currentNewItem);
        Assert.Equal("Sprite/Pizza/Spoon_2", GameLib.currentIcon);
        Assert.Equal("1", GameLib.usePicSize);
    }

    [Fact]
    public void ice_cream_serves_24_and_26_unlock_kismis_then_m_and_m()
    {
        Reg.Serve_IceCream = 24;
        // Serve 24 unlocks only topping index 4, and 26 also unlocks index 5.
        GameLib.checkReward();
        Assert.True(Reg.icecream_topping[4]);
        Assert.False(Reg.icecream_topping[5]);
        Assert.Equal("Kismis", GameLib.currentNewItem);

        Reg.Serve_IceCream = 26;
        GameLib.checkReward();
        Assert.True(Reg.icecream_topping[5]);
        Assert.Equal("M&M", GameLib.currentNewItem);
    }

    [Fact]
    public void an_ad_shows_on_every_third_call()
    {
        // The counter starts at 0 from the test constructor, so the third and sixth calls return
        // true.
        bool[] shown = { GameLib.countingAds(), GameLib.countingAds(), GameLib.countingAds(), GameLib.countingAds(), GameLib.countingAds(), GameLib.countingAds() };
        Assert.Equal(new[] { false, false, true, false, false, true }, shown);
    }

    [Fact]
    public void save_then_load_brings_back_every_flag_list_and_count()
    {
        Reg.Serve_Burger = 7;
        Reg.Serve_IceCream = 4;
        Reg.Serve_Pizza = 3;
        GameLib.checkReward();
        GameLib.save();
        // These references keep the saved values because the fields are then given new empty
        // arrays instead of being cleared in place.
        bool[][] lists = { Reg.burger_bread, Reg.burger_meat, Reg.burger_cheese, Reg.burger_sauce, Reg.burger_vegetable, Reg.icecream_cone, Reg.icecream_ice,
            Reg.icecream_syrup, Reg.icecream_topping, Reg.pizza_dough, Reg.pizza_sauce, Reg.pizza_cheese, Reg.pizza_meat, Reg.pizza_veg };

        Reg.IceCreamShop = Reg.PizzaShop = Reg.BurgerShop = false;
        Reg.Serve_Burger = Reg.Serve_IceCream = Reg.Serve_Pizza = 0;
        Reg.burger_bread = Reg.burger_meat = Reg.burger_cheese = Reg.burger_sauce = Reg.burger_vegetable = new bool[0];
        Reg.icecream_cone = Reg.icecream_ice = Reg.icecream_syrup = Reg.icecream_topping = new bool[0];
        Reg.pizza_dough = Reg.pizza_sauce = Reg.pizza_cheese = Reg.pizza_meat = Reg.pizza_veg = new bool[0];
        GameLib.load();

        Assert.True(Reg.BurgerShop && Reg.IceCreamShop && Reg.PizzaShop);
        Assert.Equal((7, 4, 3), (Reg.Serve_Burger, Reg.Serve_IceCream, Reg.Serve_Pizza));
        // Assert.Equal compares the nested arrays element by element, so the loaded arrays need
        // only equal content, not the same instances.
        Assert.Equal(lists, new[] { Reg.burger_bread, Reg.burger_meat, Reg.burger_cheese, Reg.burger_sauce, Reg.burger_vegetable, Reg.icecream_cone, Reg.icecream_ice,
            Reg.icecream_syrup, Reg.icecream_topping, Reg.pizza_dough, Reg.pizza_sauce, Reg.pizza_cheese, Reg.pizza_meat, Reg.pizza_veg });
        // Seven burger serves unlock meats 0 and 1, and load restores meats 2 and 3 as locked.
        Assert.Equal(new[] { true, true, false, false }, Reg.burger_meat);
    }

    [Fact]
    public void load_without_saved_data_keeps_the_first_launch_state()
    {
        // Without the prefs file, load prints its no-data line and leaves the first-launch state
        // that the constructor's reset set up.
        File.Delete(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
        GameLib.load();

        Assert.True(Reg.BurgerShop);
        Assert.False(Reg.IceCreamShop || Reg.PizzaShop);
        Assert.Equal(new[] { true, false, false, false, false, false }, Reg.icecream_topping);
        Assert.Contains("you haven't data", printed);
    }

    [Fact]
    public void reset_starts_progress_over_and_saves_it()
    {
        Reg.Serve_Burger = 30;
        GameLib.checkReward();
        GameLib.save();

        // Reset changes both memory and storage, as the ServeBurger and Burger_Veg keys show after
        // a save with 30 serves.
        GameLib.reset();
        Assert.Equal(0, Reg.Serve_Burger);
        Assert.False(Reg.IceCreamShop);
        Assert.Equal(new[] { true, false, false, false }, Reg.burger_vegetable);
        Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("ServeBurger"));
        Assert.Equal(new[] { true, false, false, false }, PlayerPrefsX.GetBoolArray("Burger_Veg"));
    }
}
