/*
 * Runs one draggable ingredient on the pizza tray. At start it unlocks itself if the matching
 * `Reg` flag is set. A drag is accepted only when its `foodType` equals the scene's current step.
 * On drop it tweens to `targetPos`, snaps back home hidden, and reports its `foodID` to
 * `PizzaScript.afterDropFoods`. That call advances the scene's step, so a second item of the same
 * type no longer passes the step check.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragPizza : MonoBehaviour
{
    public PizzaScript scene;
    public Vector3 targetPos;
    /// <summary>
    /// One-based: item n reads index n - 1 of the `Reg` unlock array for its type, so `foodID` 0
    /// would read index -1.
    /// </summary>
    public int foodID;

    public string foodType = string.Empty;
    public bool changeSprite = true;

    float xOrigin, yOrigin;
    /// <summary>
    /// Cleared after this item's first accepted drop, so each tray item feeds the pizza at most
    /// once.
    /// </summary>
    bool activeTools = true;

    /// <summary>
    /// Stays true when `foodType` matches no case in `setLock` or the flag is false; the collider
    /// is then never enabled by `PizzaScript.enableTools`.
    /// </summary>
    public bool locked = true;
    public GameObject lockIcon;

    // Start is called before the first frame update
    void Start()
    {
        xOrigin = gameObject.transform.localPosition.x;
        yOrigin = gameObject.transform.localPosition.y;
        setLock();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void setLock()
    {
        // The five cases follow the order of `PizzaScript.foodStep`; an item is unlocked by its
        // type's `Reg` array entry at `foodID - 1`.
        switch (foodType)
        {
            case "Dough":
                if (Reg.pizza_dough[(foodID - 1)])
                {
                    unlockItem();
                }
                break;

            case "Sauce":
                if (Reg.pizza_sauce[(foodID - 1)])
                {
                    unlockItem();
                }
                break;

            case "Cheese":
                if (Reg.pizza_cheese[(foodID - 1)])
                {
                    unlockItem();
                }
                break;

            case "Meat":
                if (Reg.pizza_meat[(foodID - 1)])
                {
                    unlockItem();
                }
                break;

            case "Vegetable":
                if (Reg.pizza_veg[(foodID - 1)])
                {
                    unlockItem();
                }
                break;
        }

    }

    void unlockItem()
    {
        locked = false;
        Destroy(lockIcon);
    }

    public void startDrag()
    {
        // `PizzaScript.enableTools` has already advanced `step` past the active category, so `step
        // - 1` is the category being filled now.
        if (activeTools&&scene.foodStep[scene.step-1]==foodType)
        {
            scene.currentFoods = foodType;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            // Only `Sauce`, `Meat` and `Vegetable` build a sprite name here, for example `Meat`
            // with `foodID` 2 loads `Sprite/Pizza/PizzaMeat_2`.
            if (changeSprite)
            {
                string type = string.Empty;
                switch (foodType)
                {
                    case "Sauce":
                        type = "Spoon_" + foodID;
                        break;

                    case "Meat":
                        type = "PizzaMeat_" + foodID;
                        break;

                    case "Vegetable":
                        type = "PizzaVeg_" + foodID;
                        break;
                }
                gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/" + type);
            }
            // Raised while dragged so it draws above the pizza; `afterDrop` lowers it to 2.
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 20;
            scene.revTutor();
        }
        
        
    }

    public void onDrop()
    {
        LeanTween.moveLocal(gameObject, targetPos, 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(afterDrop);
    }

    void afterDrop()
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
        // A zero-length tween snaps the item home, and it is then hidden, so the tray looks
        // untouched, whether or not the drop is taken.
        LeanTween.moveLocal(gameObject, new Vector3(xOrigin, yOrigin), 0);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // Re-checked because the drop tween finishes later; the scene's step has not moved yet, so
        // a valid drag still matches here.
        if (activeTools && scene.foodStep[scene.step - 1] == foodType)
        {
            activeTools = false;
            scene.afterDropFoods(foodID);
        }
    }
}
