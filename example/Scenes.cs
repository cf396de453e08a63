// The host's part of Unity: the prefabs that the scripts load and the five scenes, built in code
// and wired as the editor would wire them. All art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the host's scenes and prefabs in code. Its static fields keep the components of the
/// latest scene build, which Player reads.
/// </summary>
public static class Scenes
{
    public static MainmenuScene menu;
    public static Princess princess;
    public static MainScene street;
    public static BurgerScene burger;
    public static IceScene iceCream;
    public static PizzaScript pizza;
    /// <summary>
    /// Raised first by each scene build. Player compares it before and after a call to learn
    /// whether a scene was built.
    /// </summary>
    public static int built;
    /// <summary>
    /// Makes setup run its work once, however often start is called.
    /// </summary>
    static bool ready;

    public static void setup()
    {
        if (ready)
        {
            return;
        }
        ready = true;
        // Prefabs come first because scene builds load them, for example buildStreet loading the
        // Chara prefabs.
        registerPrefabs();
        // Each scene name maps to the function that builds it. "burger", "icecream" and "pizza"
        // are the names MainScene.openShop and Player use.
        SceneManager.Register("Mainmenu", buildMenu);
        SceneManager.Register("MainScene", buildStreet);
        SceneManager.Register("burger", buildBurger);
        SceneManager.Register("icecream", buildIceCream);
        SceneManager.Register("pizza", buildPizza);
    }

    static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        // Every object made here has a SpriteRenderer, and its position is local to the parent
        // given.
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        // Active state is set last, after parenting and positioning.
        go.SetActive(active);
        return go;
    }

    static GameObject[] makeMany(string name, int count, Transform parent, bool active = true)
    {
        GameObject[] many = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Names are numbered from 1 and placed at x equal to the index, for example "Glow 1"
            // at x 0 and "Glow 2" at x 1.
            many[i] = make(name + " " + (i + 1), parent, i, 0, active);
        }
        return many;
    }

    static GameObject touchable(string name, float x, float y)
    {
        GameObject go = make(name, null, x, y);
        // Added disabled, so Player's touch refuses the object until game code enables its
        // collider.
        go.AddComponent<Collider2D>().enabled = false;
        return go;
    }

    static Animator animated(string name, Transform parent = null)
    {
        // Returns the new Animator rather than the object, so callers can wire it directly.
        return make(name, parent).AddComponent<Animator>();
    }

    static void registerPrefabs()
    {
        for (int i = 1; i <= 3; i++)
        {
            // Three customer prefabs, each with a Body child and a Chara whose bodyAnim is the
            // Animator on the same object.
            GameObject chara = make("Chara " + i);
            make("Body", chara.transform);
            chara.AddComponent<Chara>().bodyAnim = chara.AddComponent<Animator>();
            Resources.Register("Prefabs/Chara/Chara " + i, chara);
        }
        // The world glitter and the UI glitter differ only in how their pieces move; see glitter.
        Resources.Register("Prefabs/Effect/Start Glitter", glitter("Start Glitter", false));
        Resources.Register("Prefabs/Effect/StartGlitter_UI", glitter("StartGlitter_UI", true));

        // Four vegetable animations and three cheese animations, numbered from 1.
        for (int i = 1; i <= 4; i++)
        {
            Resources.Register("Prefabs/Pour/Veg Anim " + i, animated("Veg Anim " + i).gameObject);
        }
        for (int i = 1; i <= 3; i++)
        {
            Resources.Register("Prefabs/Pour/Cheese Anim " + i, animated("Cheese Anim " + i).gameObject);
        }
        Resources.Register("Prefabs/Pour/Sauce Anim", animated("Sauce Anim").gameObject);
        Resources.Register("Prefabs/Pour/PizzaSauce", animated("PizzaSauce").gameObject);
        foreach (string pour in new[] { "sekop", "syrupBotle", "toppings" })
        {
            Animator anim = animated(pour);
            // Each of these three prefabs gets a PourScript whose foodsAnim is its own Animator.
            anim.gameObject.AddComponent<PourScript>().foodsAnim = anim;
            Resources.Register("Prefabs/Pour/" + pour, anim.gameObject);
        }
        // Twelve prefabs in all, Pizza_Meat_1 to 6 and Pizza_Veg_1 to 6, each with a ToppingScript
        // holding three pieces.
        for (int i = 1; i <= 6; i++)
        {
            foreach (string topping in new[] { "Pizza_Meat_" + i, "Pizza_Veg_" + i })
            {
                GameObject go = make(topping);
                go.AddComponent<ToppingScript>().part = makeMany("Piece", 3, go.transform);
                Resources.Register("Prefabs/Pour/" + topping, go);
            }
        }

        Animator hand = animated("HandTutor");
        // The HandTutor drives the Animator on its own object.
        hand.gameObject.AddComponent<HandTutor>().handAnim = hand;
        Resources.Register("Prefabs/UI/HandTutor", hand.gameObject);
        // The Gameover Popup has no item fields, which is how Player's serve tells it from the Get
        // Item Popup.
        Resources.Register("Prefabs/UI/Gameover Popup", popup("Gameover Popup", false));
        Resources.Register("Prefabs/UI/Get Item Popup", popup("Get Item Popup", true));
        Resources.Register("Prefabs/UI/Itemlist Popup", itemList());
    }

    // Pieces that drift away: the UI glitter along its own turned axis, the other in random directions.
    static GameObject glitter(string name, bool ui)
    {
        GameObject go = make(name);
        // Locked helper carrying the prefab's name and a note about what the pieces do.
        CFX_InspectorHelp help = go.AddComponent<CFX_InspectorHelp>();
        help.Locked = true;
        help.Title = name;
        help.HelpText = "Glitter pieces that drift away from where they start.";
        foreach (GameObject piece in makeMany("Piece", 6, go.transform))
        {
            // makeMany spreads the pieces along x, so they are moved back to a shared start point.
            piece.transform.localPosition = Vector3.zero;
            if (ui)
            {
                CFX_Demo_Translate translate = piece.AddComponent<CFX_Demo_Translate>();
                translate.speed = 2;
                // Each UI piece moves along y at speed 2.
                translate.axis = new Vector3(0, 1, 0);
            }
            else
            {
                CFX_Demo_RandomDirectionTranslate translate = piece.AddComponent<CFX_Demo_RandomDirectionTranslate>();
                translate.speed = 2;
                // Each world piece moves in a random direction at speed 2.
                translate.axis = new Vector3(1, 1, 0);
            }
        }
        return go;
    }

    static GameObject popup(string name, bool newItem)
    {
        GameObject go = make(name);
        GameOver gameOver = go.AddComponent<GameOver>();
        gameOver.note = make("Note", go.transform).AddComponent<Text>();
        gameOver.titleIcon = make("Title", go.transform).AddComponent<Image>();
        // Only this popup gets the item fields that GameOver.Start fills and Player's serve
        // prints.
        if (newItem)
        {
            gameOver.newItemIcon = make("Item Icon", go.transform).AddComponent<Image>();
            gameOver.newItemName = make("Item Name", go.transform).AddComponent<Text>();
        }
        return go;
    }

    static GameObject itemList()
    {
        // One row for each title of the three shops, so ListPopup's showItems, which fills rows in
        // that order, ends exactly on the last row.
        int rows = GameLib.burgerItemTitle.Length + GameLib.iceItemTitle.Length + GameLib.pizzaItemTitle.Length;
        GameObject go = make("Itemlist Popup");
        ListPopup list = go.AddComponent<ListPopup>();
        list.itemIcon = new Image[rows];
        list.itemName = new Text[rows];
        list.lockIcon = new GameObject[rows];
        for (int i = 0; i < rows; i++)
        {
            // Rows stack downward one unit apart: row 1 at y 0, row 2 at y -1, and so on.
            GameObject row = make("Row " + (i + 1), go.transform, 0, -i);
            list.itemIcon[i] = row.AddComponent<Image>();
            list.itemName[i] = make("Name", row.transform).AddComponent<Text>();
            // An active lock child per row. ListPopup hides it for unlocked items.
            list.lockIcon[i] = make("Lock", row.transform);
        }
        return go;
    }

    static void buildMenu()
    {
        built++;
        GameObject sound = new GameObject("Soundmanager");
        // Three audio sources: bgm plays the looping clip, and sfx and sfxLoop get no clip here.
        Soundmanager soundmanager = sound.AddComponent<Soundmanager>();
        soundmanager.bgm = sound.AddComponent<AudioSource>();
        soundmanager.bgm.clip = Resources.Load<AudioClip>("Sounds/bgm");
        soundmanager.bgm.loop = true;
        soundmanager.sfx = sound.AddComponent<AudioSource>();
        soundmanager.sfxLoop = sound.AddComponent<AudioSource>();

        GameObject canvas = make("Canvas");
        menu = make("Mainmenu").AddComponent<MainmenuScene>();
        menu.canvas = canvas;
        menu.buttonContainer = make("Buttons", canvas.transform);
        menu.title = make("Title", canvas.transform, 0, 300);
        // The three buttons share y -400 and sit at x -150, 0 and 150.
        menu.btnPlay = make("Play", menu.buttonContainer.transform, 0, -400);
        menu.btnAch = make("Item List", menu.buttonContainer.transform, -150, -400);
        menu.btnMore = make("More Games", menu.buttonContainer.transform, 150, -400);

        menu.princess = make("Princess", null, -4, -1);
        // This collider is left enabled, unlike those made by touchable, so the princess can be
        // touched as soon as the menu loads.
        menu.princess.AddComponent<Collider2D>();
        princess = menu.princess.AddComponent<Princess>();
        // The princess and the menu share one Animator.
        princess.princessAnim = menu.princessAnim = menu.princess.AddComponent<Animator>();

        menu.shopSign1 = animated("Burger Sign");
        menu.shopSign2 = animated("IceCream Sign");
        menu.shopSign3 = animated("Pizza Sign");
    }

    static void buildStreet()
    {
        built++;
        street = make("MainScene").AddComponent<MainScene>();
        // The burger shop has no lock object; only the other two shops do.
        make("Burger Shop", null, -5, 0);
        // Each lock is a child of its shop, so MainScene.Start can show or hide it.
        street.iceLock = make("Lock", make("IceCream Shop", null, 0, 0).transform);
        street.pizzaLock = make("Lock", make("Pizza Shop", null, 5, 0).transform);
        street.charaArr = new Chara[3];
        for (int i = 0; i < street.charaArr.Length; i++)
        {
            // Each customer is a copy of its prefab, one copy per prefab.
            Chara chara = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Chara/Chara " + (i + 1)).GetComponent<Chara>());
            chara.currentFloor = i;
            // Customer i starts at x -8+i on floor i and walks toward x 8-i. For example, customer
            // 2 goes from x -6 toward x 6 at y -1.
            chara.xOrigin = -8 + i;
            chara.xTarget = 8 - i;
            chara.transform.localPosition = new Vector3(chara.xOrigin, -3 + i);
            // The negative x scale mirrors the sprite at 0.3 size.
            chara.transform.localScale = new Vector3(-0.3f, 0.3f);
            street.charaArr[i] = chara;
        }
    }

    // One draggable tray item of each type and id, each with its lock icon, as the editor lays them out.
    static List<T> tray<T>(string[] types, int[] counts, List<GameObject> locks, System.Action<T, string, int, GameObject> wire) where T : Component, new()
    {
        // Items are added type by type and id by id, and locks gets their lock icons in that same
        // order.
        List<T> items = new List<T>();
        for (int t = 0; t < types.Length; t++)
        {
            // Ids run from 1 to the count. Type t sits in column x -7+2t and id sets the row y
            // 3-id, so the first burger type takes x -7 and y 2, 1, 0.
            for (int id = 1; id <= counts[t]; id++)
            {
                // Each item starts with its collider disabled.
                GameObject item = touchable(types[t] + " " + id, -7 + t * 2, 3 - id);
                GameObject lockIcon = make("Lock", item.transform);
                locks.Add(lockIcon);
                T component = item.AddComponent<T>();
                // wire sets the shop's own fields on each new component.
                wire(component, types[t], id, lockIcon);
                items.Add(component);
            }
        }
        return items;
    }

    static void buildBurger()
    {
        built++;
        burger = make("BurgerScene").AddComponent<BurgerScene>();
        burger.canvas = make("Canvas");
        // Five glows, made inactive.
        burger.glowArr = makeMany("Glow", 5, null, false);

        // Burger, pan, ice cream and pizza are all made through touchable, so each starts
        // untouchable.
        BurgerObject burgerObject = touchable("Burger", 0, -1).AddComponent<BurgerObject>();
        burgerObject.scene = burger;
        burgerObject.breadBottom = make("Bread Bottom", burgerObject.transform);
        burgerObject.meat = make("Meat", burgerObject.transform);
        burgerObject.cheese = make("Cheese", burgerObject.transform);
        burgerObject.breadTop = make("Bread Top", burgerObject.transform);
        burger.burger = burgerObject;

        CookingMeat cook = touchable("Pan", -2, -3).AddComponent<CookingMeat>();
        cook.scene = burger;
        cook.meat = animated("Pan Meat", cook.transform).gameObject;
        cook.oil = make("Oil", cook.transform);
        cook.ciprat = make("Splash", cook.transform);
        burger.cook = cook;

        // The customer's order bubble holds one shown part per stage.
        BurgerOrder order = make("Order", null, -2, 3).AddComponent<BurgerOrder>();
        order.breadBot = make("Bread Bottom", order.transform);
        order.meat = make("Meat", order.transform);
        order.cheese = make("Cheese", order.transform);
        order.sauce = make("Sauce", order.transform);
        order.veg = make("Vegetable", order.transform);
        order.breadTop = make("Bread Top", order.transform);
        order.arrow = makeMany("Arrow", 5, order.transform);
        // Six checks made inactive, one for each of the six burger stages, and five arrows. The
        // ice cream and pizza orders follow the same pattern of checks per stage and one arrow
        // fewer.
        order.checkArr = makeMany("Check", 6, order.transform, false);
        burger.order = order;

        List<GameObject> locks = new List<GameObject>();
        // The type strings equal Player's burger stage names, which is how its tray lookup
        // matches. The counts give 20 items.
        burger.foodsArr = tray<DragFoods>(new[] { "Bread Bot", "Meat", "Cheese", "Sauce", "Vegetable", "Bread Top" }, new[] { 3, 4, 3, 3, 4, 3 }, locks, (food, type, id, lockIcon) =>
        {
            food.scene = burger;
            food.foodType = type;
            food.foodID = id;
            // The drop target is the burger's own position.
            food.targetPos = new Vector3(0, -1);
            food.lockIcon = lockIcon;
        }).ToArray();
        // In the same order as foodsArr, since tray adds an item and its lock together.
        burger.lockArr = locks.ToArray();
    }

    static void buildIceCream()
    {
        built++;
        IceScene scene = iceCream = make("IceScene").AddComponent<IceScene>();
        scene.canvas = make("Canvas");
        // Four glows, made inactive.
        scene.glowArr = makeMany("Glow", 4, null, false);

        IceCream ice = touchable("Ice Cream", 0, -1).AddComponent<IceCream>();
        ice.scene = scene;
        ice.cone = make("Cone", ice.transform);
        ice.ice = make("Scoop", ice.transform);
        ice.syrup = make("Syrup", ice.transform);
        scene.ice = ice;

        IceOrder order = make("Order", null, -2, 3).AddComponent<IceOrder>();
        order.cone = make("Cone", order.transform);
        order.ice = make("Scoop", order.transform);
        order.syrup = make("Syrup", order.transform);
        order.topping = make("Topping", order.transform);
        order.arrow = makeMany("Arrow", 3, order.transform);
        order.checkArr = makeMany("Check", 4, order.transform, false);
        scene.order = order;

        List<GameObject> locks = new List<GameObject>();
        // 16 items. allFoods keeps GameObjects, so Player reads DragIce through GetComponent.
        scene.allFoods = tray<DragIce>(new[] { "cone", "iceCream", "syrup", "topping" }, new[] { 3, 4, 3, 6 }, locks, (food, type, id, lockIcon) =>
        {
            food.scene = scene;
            food.foodType = type;
            food.foodID = id;
            food.targetPos = new Vector3(0, -1);
            food.lockIcon = lockIcon;
            // Each ice cream item gets its own inactive Spoon child.
            food.spoon = make("Spoon", food.transform, 0, 0, false);
        }).ConvertAll(food => food.gameObject).ToArray();
    }

    static void buildPizza()
    {
        built++;
        PizzaScript scene = pizza = make("PizzaScene").AddComponent<PizzaScript>();
        scene.canvas = make("Canvas");
        scene.glowArr = makeMany("Glow", 5, null, false);
        scene.table = make("Table", null, 0, -3.5f);
        // The oven door has an Animator and nothing else.
        scene.ovenDoor = animated("Oven Door");

        Pizza pizzaObject = touchable("Pizza", 0, -3.1f).AddComponent<Pizza>();
        pizzaObject.scene = scene;
        pizzaObject.wood = make("Wood", pizzaObject.transform);
        pizzaObject.dough = make("Dough", pizzaObject.transform);
        pizzaObject.sauce = make("Sauce", pizzaObject.transform);
        // Four cheese children, against one each for wood, dough and sauce.
        pizzaObject.cheese = makeMany("Cheese", 4, pizzaObject.transform);
        scene.pizza = pizzaObject;

        PizzaOrder order = make("Order", null, -2, 3).AddComponent<PizzaOrder>();
        order.dough = make("Dough", order.transform);
        order.sauce = make("Sauce", order.transform);
        order.cheese = make("Cheese", order.transform);
        order.meat = make("Meat", order.transform);
        order.veg = make("Vegetable", order.transform);
        order.arrow = makeMany("Arrow", 4, order.transform);
        order.checkArr = makeMany("Check", 5, order.transform, false);
        scene.order = order;

        List<GameObject> locks = new List<GameObject>();
        // 21 items, with six meats and six vegetables, the same count as the Pizza_Meat and
        // Pizza_Veg prefabs.
        scene.foodsArr = tray<DragPizza>(new[] { "Dough", "Sauce", "Cheese", "Meat", "Vegetable" }, new[] { 3, 3, 3, 6, 6 }, locks, (food, type, id, lockIcon) =>
        {
            food.scene = scene;
            food.foodType = type;
            food.foodID = id;
            // True only for Sauce, Meat and Vegetable items.
            food.changeSprite = type != "Dough" && type != "Cheese";
            // The drop target is the pizza's own position.
            food.targetPos = new Vector3(0, -3.1f);
            food.lockIcon = lockIcon;
        }).ConvertAll(food => food.gameObject).ToArray();
        scene.lockArr = locks.ToArray();
    }
}
