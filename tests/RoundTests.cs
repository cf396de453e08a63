/*
 * Plays full rounds in each shop through player actions, then reads the GameOver popup found under
 * that shop's canvas and the serve counts in Reg. A numeric action picks a food by number, and 3
 * minus the ordered id picks the other of two unlocked choices (1 gives 2, 2 gives 1), which makes
 * exactly one item wrong.
 */
using UnityEngine;
using Xunit;

// Rounds from the order to the end popup: a perfect meal counts two serves, one wrong item one.
public class RoundTests : GameTest
{
    [Fact]
    public void burger_round_perfect_then_one_wrong_item()
    {
        player.start();
        // play, burger and six order steps make one perfect round, which gives 2 serves and
        // reaches the ice cream shop threshold.
        play("play", "burger", "order", "order", "order", "order", "order", "order");
        GameOver popup = popupIn(Scenes.burger.canvas);
        Assert.Equal(2, Reg.Serve_Burger);
        Assert.Equal("Congratulation! You've unlocked :", popup.note.text);
        Assert.Equal("Prefabs/UI/txt_awesome", popup.titleIcon.sprite.name);
        Assert.Equal("Icecream Shop", popup.newItemName.text);
        Assert.Equal("Sprite/IceCream/iceCream1", popup.newItemIcon.sprite.name);

        // Unlocking the second meat creates a wrong choice; the "order" after "again" plays the
        // step that comes before the meat.
        Reg.burger_meat[1] = true;
        play("again", "order");
        play((3 - Scenes.burger.order.id_meat).ToString(), "order", "order", "order", "order");
        popup = popupIn(Scenes.burger.canvas);
        // One wrong item adds 1 serve, and 2 to 3 reaches the Black Bread threshold.
        Assert.Equal(3, Reg.Serve_Burger);
        Assert.Equal("Not bad, you've unlocked :", popup.note.text);
        Assert.Equal("Prefabs/UI/txt_goodJob", popup.titleIcon.sprite.name);
        Assert.Equal("Black Bread", popup.newItemName.text);
        Assert.Contains("Meat " + (3 - Scenes.burger.order.id_meat) + ": wrong", printed);
    }

    [Fact]
    public void ice_cream_round_perfect_then_one_wrong_item()
    {
        Reg.IceCreamShop = true;
        player.start();
        // A perfect ice cream round takes four order steps and gives 2 serves, which opens the
        // Pizza Shop.
        play("play", "icecream", "order", "order", "order", "order");
        GameOver popup = popupIn(Scenes.iceCream.canvas);
        Assert.Equal(2, Reg.Serve_IceCream);
        Assert.Equal("Congratulation! You've unlocked :", popup.note.text);
        Assert.Equal("Pizza Shop", popup.newItemName.text);

        Reg.icecream_cone[1] = true;
        play("again");
        play((3 - Scenes.iceCream.order.id_cone).ToString(), "order", "order", "order");
        popup = popupIn(Scenes.iceCream.canvas);
        Assert.Equal(3, Reg.Serve_IceCream);
        Assert.Equal("It's not what your friend ordered, but it's not bad.", popup.note.text);
        // Three ice cream serves unlock nothing, so the popup has no item name.
        Assert.Null(popup.newItemName);
    }

    [Fact]
    public void pizza_round_one_wrong_item_then_perfect_with_baking()
    {
        Reg.PizzaShop = true;
        Reg.pizza_dough[1] = true;
        player.start();
        play("play", "pizza");
        // The dough is the first choice and is made wrong here. The round still runs the oven, as
        // the door animation line shows.
        play((3 - Scenes.pizza.order.id_dough).ToString(), "order", "order", "order", "order");
        GameOver popup = popupIn(Scenes.pizza.canvas);
        Assert.Equal(1, Reg.Serve_Pizza);
        Assert.Equal("It's not what your friend ordered, but it's not bad.", popup.note.text);
        Assert.Contains("[anim] Oven Door: tutup_nutup", printed);

        // The perfect round adds 2, so 1 becomes 3; no unlock follows, so the popup shows the
        // task-finished note.
        play("again", "order", "order", "order", "order", "order");
        popup = popupIn(Scenes.pizza.canvas);
        Assert.Equal(3, Reg.Serve_Pizza);
        Assert.Equal("Congratulation! You've finish your task.", popup.note.text);
        Assert.Equal("Prefabs/UI/txt_awesome", popup.titleIcon.sprite.name);
    }

    [Fact]
    public void a_second_dough_dropped_while_the_first_flies_goes_back_to_the_tray()
    {
        Reg.PizzaShop = true;
        Reg.pizza_dough[1] = true;
        player.start();
        play("play", "pizza");
        DragPizza first = Scenes.pizza.foodsArr[0].GetComponent<DragPizza>();
        DragPizza second = Scenes.pizza.foodsArr[1].GetComponent<DragPizza>();
        Vector3 home = second.transform.localPosition;
        first.startDrag();
        // The first drop moves the stage on to Sauce while that dough is still flying, so the
        // second dough no longer fits. It goes back to its starting place with its sprite hidden.
        first.onDrop();
        second.startDrag();
        second.onDrop();
        Engine.RunUntil(() => false, 1);

        // step is one past the index of the current stage in foodStep.
        Assert.Equal("Sauce", Scenes.pizza.foodStep[Scenes.pizza.step - 1]);
        Assert.Equal(home, second.transform.localPosition);
        Assert.False(second.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void saved_progress_comes_back_when_the_game_starts_again()
    {
        player.start();
        play("play", "burger", "order", "order", "order", "order", "order", "order");
        // Memory is zeroed after the round has saved, so the restart can only get these values
        // from the prefs file.
        Reg.Serve_Burger = 0;
        Reg.IceCreamShop = false;

        player.start();
        Assert.Equal(2, Reg.Serve_Burger);
        Assert.True(Reg.IceCreamShop);
    }

    [Fact]
    public void a_locked_item_or_one_of_another_stage_is_refused()
    {
        player.start();
        play("play", "burger");
        // The second bread is still locked, so act returns 1 and prints a refusal.
        Assert.Equal(1, player.act("2"));
        Assert.Contains("refused: Bread Bot 2", printed);

        Reg.burger_bread[1] = true;
        play("order");
        // After one step, foodsArr[1] no longer takes input while foodsArr[3] does, so only items
        // of the current stage can be picked.
        Assert.False(Scenes.burger.foodsArr[1].GetComponent<Collider2D>().enabled);
        Assert.True(Scenes.burger.foodsArr[3].GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void first_round_shows_hints_and_glows_and_later_rounds_none()
    {
        player.start();
        play("play", "burger");
        // The hand tutor and the glows appear in the first round. After again the tutor is gone,
        // so later rounds show no hints.
        Assert.NotNull(Scenes.burger.handTutor);
        Assert.True(Scenes.burger.glowArr[0].activeSelf);
        play("order");
        Assert.True(Scenes.burger.glowArr[1].activeSelf);
        Assert.Contains("[anim] HandTutor: tap", printed);
        play("order", "order");
        Assert.Contains("[anim] HandTutor: drag_meat", printed);
        play("order", "order", "order", "again");
        Assert.Null(Scenes.burger.handTutor);
    }

    [Fact]
    public void home_goes_to_the_street_and_the_list_opens_from_the_popup()
    {
        player.start();
        // list opens from the end popup, prints the unlocked shop and closes again, and the popup
        // stays active.
        play("play", "burger", "order", "order", "order", "order", "order", "order", "list");
        GameOver popup = popupIn(Scenes.burger.canvas);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Empty(Scenes.burger.canvas.GetComponentsInChildren<ListPopup>(true));
        Assert.Contains("  unlocked Icecream Shop", printed);

        play("home");
        Assert.Equal("MainScene", scene);
        // Once the ice cream shop is unlocked, the street hides its lock, and the pizza lock stays
        // visible.
        Assert.False(Scenes.street.iceLock.activeSelf);
        Assert.True(Scenes.street.pizzaLock.activeSelf);
    }
}
