/*
 * Loads a shop scene 60 times with one frame after each load and records the ids of every order
 * drawn. The tests set an item list with a locked gap and check which ids appear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A customer orders from the leading run of unlocked items, up to its last one and never past it.
public class OrderTests : GameTest
{
    static List<int[]> orders(string shop, System.Func<int[]> ordered)
    {
        // Scenes.setup runs once before the loads. Sixty draws give the random order enough
        // chances to reach each bound.
        Scenes.setup();
        List<int[]> seen = new List<int[]>();
        for (int i = 0; i < 60; i++)
        {
            SceneManager.LoadScene(shop);
            Engine.Frame();
            seen.Add(ordered());
        }
        return seen;
    }

    [Fact]
    public void burger_orders_reach_the_last_unlocked_item()
    {
        Reg.burger_bread = new[] { true, true, true };
        Reg.burger_meat = new[] { true, true, false, true };
        List<int[]> seen = orders("burger", () => new[] { Scenes.burger.order.id_breadBot, Scenes.burger.order.id_breadTop, Scenes.burger.order.id_meat });

        // All three breads are unlocked, so both bread ids reach 3. Meat true, true, false, true
        // has a leading run of two, so meat reaches 2 and never goes above it, although index 3 is
        // unlocked.
        Assert.Contains(seen, ids => ids[0] == 3);
        Assert.Contains(seen, ids => ids[1] == 3);
        Assert.Contains(seen, ids => ids[2] == 2);
        Assert.DoesNotContain(seen, ids => ids[2] > 2);
    }

    [Fact]
    public void ice_cream_orders_reach_the_last_unlocked_item()
    {
        Reg.icecream_topping = new[] { true, true, true, true, true, true };
        Reg.icecream_ice = new[] { true, true, false, true };
        List<int[]> seen = orders("icecream", () => new[] { Scenes.iceCream.order.id_topping, Scenes.iceCream.order.id_ice });

        // All six toppings are unlocked, so id 6 appears. The ice list has the same gap as the
        // burger meat, so ice stops at 2.
        Assert.Contains(seen, ids => ids[0] == 6);
        Assert.Contains(seen, ids => ids[1] == 2);
        Assert.DoesNotContain(seen, ids => ids[1] > 2);
    }

    [Fact]
    public void pizza_orders_reach_the_last_unlocked_item()
    {
        Reg.pizza_sauce = new[] { true, true, true };
        Reg.pizza_veg = new[] { true, true, false, true, true, true };
        List<int[]> seen = orders("pizza", () => new[] { Scenes.pizza.order.id_sauce, Scenes.pizza.order.id_veg });

        Assert.Contains(seen, ids => ids[0] == 3);
        // Veg has a leading run of two in front of three unlocked items, and that still caps the
        // id at 2.
        Assert.Contains(seen, ids => ids[1] == 2);
        Assert.DoesNotContain(seen, ids => ids[1] > 2);
    }
}
