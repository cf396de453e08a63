// The player's side of the host: each action of the command line goes to the game as Unity's input
// would send it (a touch or drag only reaches an object whose collider is enabled), then the frames
// run until the game waits for the player again, and what the player sees is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns text actions into the calls Unity's input would make and reports the result on the
/// console. The stage and popup fields carry the state of the current shop round from one act call
/// to the next.
/// </summary>
public class Player
{
    // What the host needs to know of a shop: its stages in order, its tray, and the objects to serve.
    class Shop
    {
        /// <summary>
        /// Stage type names in serving order. They match the foodType strings given to the tray
        /// items, and they share their index with ordered.
        /// </summary>
        public string[] stages;
        /// <summary>
        /// The customer's id for each stage, copied when shop() runs. A Shop built before the order
        /// bubble has picked its order can hold other ids, which is why enterShop reads it twice.
        /// </summary>
        public int[] ordered;
        /// <summary>
        /// A getter rather than a value, so each call reads the scene's current step. waitForPlayer
        /// compares it against a value taken earlier.
        /// </summary>
        public Func<int> step;
        /// <summary>
        /// Also read live: inShop takes it before and after a drop, and a rise means the item
        /// matched the order.
        /// </summary>
        public Func<int> score;
        public GameObject canvas;
        public List<(GameObject item, string type, int id)> tray;
        /// <summary>
        /// Message names sent with SendMessage to a tray item. Each shop's drag script uses its own
        /// names, for example "onDragObject" in the burger shop and "startDrag" in the pizza shop.
        /// </summary>
        public string pickUp;
        public string putDown;
        /// <summary>
        /// The finished meal that serve drags. Its pick-up and put-down are direct delegates, not
        /// message names.
        /// </summary>
        public GameObject serve;
        public Action servePickUp;
        public Action servePutDown;
        /// <summary>
        /// Only the burger shop sets this, so every use first checks it for null.
        /// </summary>
        public CookingMeat pan;
    }

    /// <summary>
    /// Index of the next stage to fill in the current shop. enterShop resets it to 0, and each
    /// accepted item moves it up by one, until it equals stages.Length.
    /// </summary>
    int stage;
    /// <summary>
    /// Set by serve once the end popup has appeared, and cleared by enterShop. act checks the scene
    /// name first, so a popup left over after "home" is not consulted in the menu or the street.
    /// </summary>
    GameOver popup;

    /// <summary>
    /// Read again on every use, so it follows scene switches made during Engine frames.
    /// </summary>
    string scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    // Exit codes: 0 done, 1 an item was refused, 2 an action was not understood.
    public int play(IEnumerable<string> actions)
    {
        // Loads the main menu before the first action is played.
        start();
        foreach (string action in actions)
        {
            // The first nonzero code stops the run, and later actions are not played.
            int code = act(action);
            if (code != 0)
            {
                return code;
            }
        }
        // Also reached with an empty action list.
        return 0;
    }

    public void start()
    {
        // Scenes.setup returns early after its first call, so calling start again registers
        // nothing twice.
        Scenes.setup();
        SceneManager.LoadScene("Mainmenu");
        // The condition is never true, so frames run for the whole limit of 2 and the menu's
        // objects can start.
        Engine.RunUntil(() => false, 2);
    }

    public int act(string action)
    {
        // Accepted in every scene, before routing, and it does not change the scene.
        if (action == "reset")
        {
            GameLib.reset();
            say("progress starts over");
            return 0;
        }
        if (scene == "Mainmenu")
        {
            return atMenu(action);
        }
        if (scene == "MainScene")
        {
            return atStreet(action);
        }
        // Any other scene is a shop: once the meal is served the popup takes the actions, and
        // before that the tray does.
        return popup != null ? atPopup(action) : inShop(action);
    }

    int atMenu(string action)
    {
        switch (action)
        {
            case "princess":
                // touch sends OnMouseDown only while the princess's collider is enabled. Its
                // result is not checked, so an untouchable princess just gets one frame and no
                // message.
                touch(Scenes.princess.gameObject, () => Scenes.princess.gameObject.SendMessage("OnMouseDown"));
                Engine.Frame();
                return 0;
            case "more":
                Scenes.menu.moreGame();
                Engine.Frame();
                return 0;
            case "list":
                // showList runs a frame before reading, so the new list has filled its rows.
                Scenes.menu.showList();
                showList(Scenes.menu.canvas);
                return 0;
            case "play":
                Scenes.menu.playGame();
                // Waits up to a limit of 5 for the street to load, then one more frame before
                // showStreet reads the lock icons that MainScene.Start sets.
                Engine.RunUntil(() => scene == "MainScene", 5);
                Engine.Frame();
                showStreet();
                return 0;
        }
        return notUnderstood(action, "princess, more, list, play");
    }

    int atStreet(string action)
    {
        // Only the three shop scene names are accepted here; anything else gives exit code 2.
        if (action != "burger" && action != "icecream" && action != "pizza")
        {
            return notUnderstood(action, "burger, icecream, pizza");
        }
        // Each build function raises Scenes.built. A locked shop returns from openShop without
        // switching scenes, so built stays at before (say 3 stays 3), RunUntil returns false, and
        // the lock is reported.
        int before = Scenes.built;
        Scenes.street.openShop(action);
        if (!Engine.RunUntil(() => Scenes.built > before, 1))
        {
            say("the " + action + " shop is locked");
            // A locked shop is reported but is not a failure, so the run goes on.
            return 0;
        }
        enterShop();
        return 0;
    }

    void enterShop()
    {
        // Starts a new round, also when "again" replays the same shop.
        stage = 0;
        popup = null;
        Shop current = shop();
        // Waits up to 10 until the tray, the serve object or the pan can be touched.
        Engine.RunUntil(() => inputOpen(current), 10);
        Engine.Frame();
        // Read again: the customer's order is picked in the order bubble's Start.
        current = shop();
        // Pairs each stage with the ordered id at the same index, for example "order: cone 2,
        // iceCream 1, syrup 3, topping 4".
        say("order: " + string.Join(", ", current.stages.Select((type, i) => type + " " + current.ordered[i])));
    }

    int inShop(string word)
    {
        Shop current = shop();
        // Once every stage is filled, no more items are taken.
        if (stage >= current.stages.Length)
        {
            return notUnderstood(word, "nothing until the meal is served");
        }
        string type = current.stages[stage];
        int id;
        // "order" picks the customer's own id for the current stage.
        if (word == "order")
        {
            id = current.ordered[stage];
        }
        else if (!int.TryParse(word, out id))
        {
            return notUnderstood(word, "an item id of the " + type + " stage, or order");
        }
        // With no match, FirstOrDefault gives the default tuple, whose item is null.
        GameObject item = current.tray.FirstOrDefault(food => food.type == type && food.id == id).item;
        // Score and step are taken before the drag so the checks after it can tell what changed.
        int score = current.score();
        int step = current.step();
        // drag refuses a null item, an inactive one, or one whose collider is disabled, which
        // covers locked items and the wrong moment.
        if (!drag(item, () => item.SendMessage(current.pickUp), () => item.SendMessage(current.putDown)))
        {
            say("refused: " + type + " " + id + " can't be taken now");
            return 1;
        }
        // The stage moves on only after the drop has been made.
        stage++;
        waitForPlayer(current, step);
        // The item is reported right when the score rose after the drop, for example from 1 to 2.
        say(type + " " + id + ": " + (current.score() > score ? "right" : "wrong"));

        // Only the burger shop has a pan, so the pizza shop's Cheese stage skips this. The pan
        // drag's result is not checked.
        if (type == "Cheese" && current.pan != null)
        {
            step = current.step();
            drag(current.pan.gameObject, () => current.pan.gameObject.SendMessage("startDrag"), () => current.pan.gameObject.SendMessage("dropObject"));
            say("the pan is put on the burger");
            waitForPlayer(current, step);
        }
        // The last accepted stage serves the meal at once, so no separate serve action exists.
        if (stage == current.stages.Length)
        {
            serve(current);
        }
        return 0;
    }

    void serve(Shop current)
    {
        drag(current.serve, current.servePickUp, current.servePutDown);
        say("the meal is served");
        // Waits up to 10 for a GameOver under the shop's canvas, then one more frame so the popup
        // has filled its fields.
        Engine.RunUntil(() => current.canvas.GetComponentsInChildren<GameOver>().Length > 0, 10);
        Engine.Frame();
        popup = current.canvas.GetComponentsInChildren<GameOver>()[0];
        // The score counts matching stages, for example "score: 5 of 6" in the burger shop.
        say("score: " + current.score() + " of " + current.stages.Length);
        say("served: burger " + Reg.Serve_Burger + ", ice cream " + Reg.Serve_IceCream + ", pizza " + Reg.Serve_Pizza);
        say("popup: " + popup.note.text + " (" + popup.titleIcon.sprite.name + ")");
        // Only the Get Item Popup prefab has an item name, so a plain game-over popup skips this
        // line.
        if (popup.newItemName != null)
        {
            // The size shown is the x scale that GameOver.Start set from GameLib.usePicSize.
            say("unlocked: " + popup.newItemName.text + " (" + popup.newItemIcon.sprite.name + ", size " + popup.newItemIcon.transform.localScale.x + ")");
        }
    }

    int atPopup(string action)
    {
        // Taken before the button call, so the waits below notice a new scene build.
        int before = Scenes.built;
        switch (action)
        {
            case "home":
                popup.goHome();
                // Waits up to 1 for the street build, then one frame for its lock icons before
                // showStreet.
                Engine.RunUntil(() => Scenes.built > before, 1);
                Engine.Frame();
                showStreet();
                return 0;
            case "again":
                popup.playAgain();
                // enterShop then reads the rebuilt shop's objects and clears popup.
                Engine.RunUntil(() => Scenes.built > before, 1);
                enterShop();
                return 0;
            case "list":
                // The list is parented to the popup's parent, so that is where showList must look
                // for it.
                GameObject canvas = popup.transform.parent.gameObject;
                popup.showList();
                showList(canvas);
                return 0;
        }
        return notUnderstood(action, "home, again, list");
    }

    void showList(GameObject canvas)
    {
        Engine.Frame();
        // Takes the first ListPopup found under the canvas.
        ListPopup list = canvas.GetComponentsInChildren<ListPopup>()[0];
        say("item list:");
        for (int i = 0; i < list.itemName.Length; i++)
        {
            // A row counts as locked while its lock icon is active.
            say((list.lockIcon[i].activeSelf ? "  locked   " : "  unlocked ") + list.itemName[i].text + " (" + list.itemIcon[i].sprite.name + ")");
        }
        // Closing destroys the list and, outside the main menu, shows the end popup again.
        list.closeList();
        Engine.Frame();
    }

    void showStreet()
    {
        // Only the ice cream and pizza shops have lock objects on the street, so the burger shop's
        // state is fixed text.
        say("street: burger shop open, ice cream shop " + (Scenes.street.iceLock.activeSelf ? "locked" : "open") + ", pizza shop " + (Scenes.street.pizzaLock.activeSelf ? "locked" : "open"));
    }

    /// <summary>
    /// Builds a new Shop from the objects of the active scene on every call. The default branch
    /// takes the pizza scene, and also any other name, so callers use it only inside a shop.
    /// </summary>
    Shop shop()
    {
        switch (scene)
        {
            case "burger":
                BurgerScene burger = Scenes.burger;
                // Kept in a local variable so the score lambda keeps reading this order object's
                // scorePlayer.
                BurgerOrder burgerOrder = burger.order;
                return new Shop
                {
                    stages = new[] { "Bread Bot", "Meat", "Cheese", "Sauce", "Vegetable", "Bread Top" },
                    ordered = new[] { burgerOrder.id_breadBot, burgerOrder.id_meat, burgerOrder.id_cheese, burgerOrder.id_sauce, burgerOrder.id_veg, burgerOrder.id_breadTop },
                    step = () => burger.step,
                    score = () => burgerOrder.scorePlayer,
                    canvas = burger.canvas,
                    tray = burger.foodsArr.Select(food => (food.gameObject, food.foodType, food.foodID)).ToList(),
                    pickUp = "onDragObject",
                    putDown = "onDropObject",
                    serve = burger.burger.gameObject,
                    servePickUp = burger.burger.onDrag,
                    servePutDown = burger.burger.onDrop,
                    pan = burger.cook,
                };
            case "icecream":
                IceScene ice = Scenes.iceCream;
                IceOrder iceOrder = ice.order;
                return new Shop
                {
                    stages = new[] { "cone", "iceCream", "syrup", "topping" },
                    ordered = new[] { iceOrder.id_cone, iceOrder.id_ice, iceOrder.id_syrup, iceOrder.id_topping },
                    step = () => ice.step,
                    score = () => iceOrder.scorePlayer,
                    canvas = ice.canvas,
                    tray = ice.allFoods.Select(food => (food, food.GetComponent<DragIce>().foodType, food.GetComponent<DragIce>().foodID)).ToList(),
                    pickUp = "onDrag",
                    putDown = "onDrop",
                    serve = ice.ice.gameObject,
                    servePickUp = ice.ice.startDrag,
                    servePutDown = ice.dropIceCream,
                };
            // The pizza shop has no pan, so pan stays null.
            default:
                PizzaScript pizza = Scenes.pizza;
                PizzaOrder pizzaOrder = pizza.order;
                return new Shop
                {
                    stages = new[] { "Dough", "Sauce", "Cheese", "Meat", "Vegetable" },
                    ordered = new[] { pizzaOrder.id_dough, pizzaOrder.id_sauce, pizzaOrder.id_cheese, pizzaOrder.id_meat, pizzaOrder.id_veg },
                    step = () => pizza.step,
                    score = () => pizzaOrder.scorePlayer,
                    canvas = pizza.canvas,
                    tray = pizza.foodsArr.Select(food => (food, food.GetComponent<DragPizza>().foodType, food.GetComponent<DragPizza>().foodID)).ToList(),
                    pickUp = "startDrag",
                    putDown = "onDrop",
                    serve = pizza.pizza.gameObject,
                    servePickUp = pizza.pizza.dragPizza,
                    servePutDown = pizza.pizza.dropPizza,
                };
        }
    }

    static bool touchable(GameObject target)
    {
        // False for a null target, for one inactive in the hierarchy, or for one whose Collider2D
        // is disabled.
        return target != null && target.activeInHierarchy && target.GetComponent<Collider2D>().enabled;
    }

    static bool touch(GameObject target, Action down)
    {
        if (!touchable(target))
        {
            return false;
        }
        // down runs only for a touchable target, and the result says whether it ran.
        down();
        return true;
    }

    // A drag picks the object up, carries it for a frame and lets it go.
    static bool drag(GameObject target, Action pickUp, Action putDown)
    {
        // A refused pick-up returns at once, so putDown is never sent to an object that was not
        // picked up.
        if (!touch(target, pickUp))
        {
            return false;
        }
        // One frame passes between pick-up and drop, so the game updates once while the object is
        // carried.
        Engine.Frame();
        putDown();
        return true;
    }

    static bool inputOpen(Shop current)
    {
        // Input counts as open when any tray item, the serve object or the pan can be touched.
        return current.tray.Any(food => touchable(food.item)) || touchable(current.serve) || (current.pan != null && touchable(current.pan.gameObject));
    }

    // The game waits again once its stage has moved on and something can be touched.
    static void waitForPlayer(Shop current, int step)
    {
        // Both conditions are needed, for example step 2 rising to 3 while colliders are enabled
        // again. The limit is 30, and one more frame follows.
        Engine.RunUntil(() => current.step() > step && inputOpen(current), 30);
        Engine.Frame();
    }

    static int notUnderstood(string action, string expected)
    {
        say("not understood here: " + action + " (expected " + expected + ")");
        // Code 2 is the exit code that play passes on for an action it did not understand.
        return 2;
    }

    static void say(string line)
    {
        Console.WriteLine(line);
    }
}
