/*
 * Drives the title menu and street through player actions and checks the console log for sound,
 * animation, ad and lock lines. Some tests also reach into scene objects for effect pieces,
 * customers and the inspector help component.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Splits the log on newlines and counts matching lines, so a line that contains part twice
    /// still counts once.
    /// </summary>
    static int count(string text, string part)
    {
        return text.Split('\n').Count(line => line.Contains(part));
    }

    [Fact]
    public void play_reaches_the_street_and_every_third_switch_shows_an_ad()
    {
        player.start();
        Assert.Contains("[sound] loops Sounds/bgm", printed);
        play("play");
        Assert.Equal("MainScene", scene);
        Assert.Contains("[sound] stops Sounds/bgm", printed);
        play("burger");
        // play and burger are two scene switches and show no interstitial; home is the third,
        // which prints exactly one.
        Assert.Equal(0, count(printed, "interstitial"));
        play("order", "order", "order", "order", "order", "order", "home");
        Assert.Equal(1, count(printed, "interstitial"));
    }

    [Fact]
    public void more_games_asks_for_the_page()
    {
        player.start();
        play("more");
        Assert.Contains("[kit] the more-games page was asked for", printed);
    }

    [Fact]
    public void the_princess_toggles_between_happy_and_idle()
    {
        player.start();
        play("princess", "princess", "princess");
        // Three taps alternate happy, idle, happy, which gives two happy lines and one idle line,
        // while the aw sound plays once.
        Assert.Equal(2, count(printed, "[anim] Princess: happy"));
        Assert.Equal(1, count(printed, "[anim] Princess: idle"));
        Assert.Equal(1, count(printed, "[sound] plays Sounds/sfx_aw"));
    }

    [Fact]
    public void the_menu_list_shows_every_item_with_its_lock_and_closes()
    {
        Reg.IceCreamShop = true;
        Reg.icecream_topping[4] = true;
        player.start();
        play("list");
        // "unlocked" also contains "locked", so 42 counts every listed item line in both states.
        Assert.Equal(42, count(printed, "locked"));
        Assert.Contains("  unlocked Icecream Shop (Sprite/IceCream/iceCream1)", printed);
        // Topping index 4 is Kismis and is unlocked above; index 5, M&M, stays locked.
        Assert.Contains("  unlocked Kismis (Sprite/IceCream/topping5)", printed);
        Assert.Contains("  locked   M&M (Sprite/IceCream/topping6)", printed);
        // The list popup is closed again after the action, and passing true includes inactive
        // objects in the search.
        Assert.Empty(Scenes.menu.canvas.GetComponentsInChildren<ListPopup>(true));
    }

    [Fact]
    public void the_street_refuses_a_locked_shop_and_opens_an_unlocked_one()
    {
        player.start();
        play("play", "icecream");
        Assert.Equal("MainScene", scene);
        // A locked shop leaves the scene on MainScene and keeps its lock object visible.
        Assert.True(Scenes.street.iceLock.activeSelf);
        Assert.Contains("the icecream shop is locked", printed);

        Reg.IceCreamShop = true;
        play("icecream");
        Assert.Equal("icecream", scene);
    }

    [Fact]
    public void the_street_customers_walk_back_and_forth()
    {
        player.start();
        play("play");
        Chara chara = Scenes.street.charaArr[0];
        // A customer first reaches xTarget and then comes back to xOrigin, which shows it walks
        // both ways; 10 is the limit for each wait.
        Engine.RunUntil(() => chara.transform.localPosition.x == chara.xTarget, 10);
        Assert.Equal(chara.xTarget, chara.transform.localPosition.x);
        Engine.RunUntil(() => chara.transform.localPosition.x == chara.xOrigin, 10);
        Assert.Equal(chara.xOrigin, chara.transform.localPosition.x);
    }

    [Fact]
    public void glitter_pieces_drift_away()
    {
        player.start();
        play("more");
        Transform piece = Scenes.menu.buttonContainer.GetComponentsInChildren<CFX_Demo_Translate>()[0].transform;
        Vector3 start = piece.localPosition;
        // A condition that is never true makes RunUntil run the full 0.5, and over that span the
        // piece should move about 1.
        Engine.RunUntil(() => false, 0.5f);
        Assert.InRange((piece.localPosition - start).magnitude, 0.9f, 1.1f);

        play("play", "burger");
        // showEffect adds random-direction pieces under the burger, and two frames are enough for
        // the first one to move.
        Scenes.burger.showEffect(Scenes.burger.burger.gameObject);
        piece = Scenes.burger.burger.gameObject.GetComponentsInChildren<CFX_Demo_RandomDirectionTranslate>()[0].transform;
        start = piece.localPosition;
        Engine.Frame();
        Engine.Frame();
        Assert.NotEqual(start, piece.localPosition);
    }

    [Fact]
    public void unlock_editing_unlocks_the_inspector_help()
    {
        player.start();
        play("more");
        CFX_InspectorHelp help = Scenes.menu.buttonContainer.GetComponentsInChildren<CFX_InspectorHelp>()[0];
        // The unlock method is private, so it is found by its ContextMenu label and called through
        // reflection; Single fails if no method, or more than one, has that label.
        MethodInfo unlock = typeof(CFX_InspectorHelp).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .Single(method => method.GetCustomAttribute<ContextMenuAttribute>()?.menuItem == "Unlock editing");
        Assert.True(help.Locked);
        unlock.Invoke(help, null);
        Assert.False(help.Locked);
    }

    [Fact]
    public void one_soundmanager_is_kept_across_scenes()
    {
        player.start();
        Soundmanager first = Soundmanager.instance;
        player.start();
        // Assert.Same would also pass if both references were null, so the test checks for null
        // separately.
        Assert.Same(first, Soundmanager.instance);
        Assert.True(first != null);
    }
}
