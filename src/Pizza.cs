/*
 * Builds the visible pizza layer by layer as `PizzaScript` reports each accepted drop. `Start`
 * hides the dough and cheese at zero scale and the sauce at zero alpha, so each layer appears only
 * when `showFoods` animates it in. The dough step stores `currentShape`, which later picks the
 * shaped sauce sprite, so dough must come before sauce. Meat and vegetable add spawned prefabs.
 * `changeLayer` walks those prefabs' `ToppingScript.part` lists, so it needs both to exist.
 * `changeCook` swaps in baked sprites. `dropPizza` hands control back to `PizzaScript.endGame`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pizza : MonoBehaviour
{
    public int currentShape;
    public int currentCheese;

    public PizzaScript scene;

    public GameObject wood;
    public GameObject dough;
    public GameObject sauce;
    public GameObject[] cheese;
    GameObject meat;
    GameObject veg;
    GameObject sauceSpoon;

    // Start is called before the first frame update
    void Start()
    {
        // Zero-duration tweens apply the hidden state at once.
        LeanTween.scale(dough, new Vector3(0, 0), 0);
        LeanTween.alpha(sauce, 0, 0);
        for (int i = 0; i < cheese.Length; i++)
        {
            LeanTween.scale(cheese[i], new Vector3(0, 0), 0);
        }
    }

    public void changeLayer(string layerName)
    {
        wood.GetComponent<SpriteRenderer>().sortingLayerName = layerName;
        dough.GetComponent<SpriteRenderer>().sortingLayerName = layerName;
        sauce.GetComponent<SpriteRenderer>().sortingLayerName = layerName;
        for(int i = 0; i < cheese.Length; i++)
        {
            cheese[i].GetComponent<SpriteRenderer>().sortingLayerName = layerName;
        }

        // `meat` and `veg` are set only in `showFoods`, so this runs only after both toppings were
        // dropped, as in the oven sequence.
        for(int i = 0; i < meat.GetComponent<ToppingScript>().part.Length; i++)
        {
            meat.GetComponent<ToppingScript>().part[i].GetComponent<SpriteRenderer>().sortingLayerName = layerName;
        }

        for (int i = 0; i < veg.GetComponent<ToppingScript>().part.Length; i++)
        {
            veg.GetComponent<ToppingScript>().part[i].GetComponent<SpriteRenderer>().sortingLayerName = layerName;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    /// <summary>
    /// `foodsID` is the dropped item's one-based `foodID`; it selects the sprite or prefab by name.
    /// </summary>
    public void showFoods(string foodsName,int foodsID)
    {
        switch (foodsName)
        {
            case "Dough":
                currentShape = foodsID;
                dough.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/roti" + foodsID);
                LeanTween.scale(dough, new Vector3(1, 1), 0.5f).setEase(LeanTweenType.easeOutBack);
                break;

            case "Sauce":
                // Set before the spoon animation plays, but made visible only later by
                // `fadeSauce`.
                setSauce(foodsID);
                sauceSpoon = Instantiate(Resources.Load<GameObject>("Prefabs/Pour/PizzaSauce"));
                sauceSpoon.transform.SetParent(gameObject.transform);
                sauceSpoon.transform.localScale = new Vector3(1, 1);
                sauceSpoon.transform.localPosition = new Vector3(0, 1);
                sauceSpoon.GetComponent<Animator>().Play("saos_" + foodsID + "_on");
                StartCoroutine(fadeSauce());
                break;

            case "Cheese":
                for (int i = 0; i < cheese.Length; i++)
                {
                    cheese[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Cheese_" + foodsID);
                }
                currentCheese = foodsID;
                StartCoroutine(showCheese());
                break;

            case "Meat":
                meat = Instantiate(Resources.Load<GameObject>("Prefabs/Pour/Pizza_Meat_"+foodsID));
                meat.transform.SetParent(gameObject.transform);
                meat.transform.localScale = new Vector3(1, 1);
                meat.transform.localPosition = new Vector3(0, 0);
                break;

            case "Vegetable":
                veg = Instantiate(Resources.Load<GameObject>("Prefabs/Pour/Pizza_Veg_"+ foodsID));
                veg.transform.SetParent(gameObject.transform);
                veg.transform.localScale = new Vector3(1, 1);
                veg.transform.localPosition = new Vector3(0, 0);
                break;
        }
    }

    /// <summary>
    /// Maps dough shape 1, 2, 3 to Round, Square, Love. For example, shape 2 with sauce 3 loads
    /// `Sprite/Pizza/SauceSquare_3`.
    /// </summary>
    void setSauce(int id)
    {
        string shape = string.Empty;
        switch (currentShape)
        {
            case 1:
                shape = "Round" ;
                break;

            case 2:
                shape = "Square";
                break;

            case 3:
                shape = "Love";
                break;
        }

        sauce.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/Sauce"+shape+"_"+id);
    }

    /// <summary>
    /// The sauce fades in from 1 s to 2 s. The spoon is removed at 2.7 s, after its pour animation.
    /// </summary>
    IEnumerator fadeSauce()
    {
        yield return new WaitForSeconds(1);
        LeanTween.alpha(sauce, 1, 1);
        yield return new WaitForSeconds(1.7f);
        Destroy(sauceSpoon);
    }

    /// <summary>
    /// Reads `cheese[0]` to `cheese[3]` directly, so the array needs at least four entries. They
    /// pop in 0.3 s apart, to scale 0.7.
    /// </summary>
    IEnumerator showCheese()
    {
        LeanTween.scale(cheese[0], new Vector3(0.7f, 0.7f), 0.5f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.3f);
        LeanTween.scale(cheese[1], new Vector3(0.7f, 0.7f), 0.5f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.3f);
        LeanTween.scale(cheese[2], new Vector3(0.7f, 0.7f), 0.5f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.3f);
        LeanTween.scale(cheese[3], new Vector3(0.7f, 0.7f), 0.5f).setEase(LeanTweenType.easeOutBack);
    }

    /// <summary>
    /// Baked dough uses the shape's `_matang` sprite. Cheese shrinks instantly from 0.7 to 0.5 and
    /// takes the cooked sprite of the chosen cheese.
    /// </summary>
    public void changeCook()
    {
        dough.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/roti" + currentShape + "_matang");
        for (int i = 0; i < cheese.Length; i++)
        {
            LeanTween.scale(cheese[i], new Vector3(0.5f, 0.5f), 0);
            cheese[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Cheese_Cook_"+ currentCheese);
        }
    }

    /// <summary>
    /// Hiding the board marks that the pizza has been picked up; any hand tutorial and glow are
    /// cleared.
    /// </summary>
    public void dragPizza()
    {
        wood.SetActive(false);
        scene.revTutor();
    }

    public void dropPizza()
    {
        // `endGame` runs only after the 0.5 s move to (-4, 2) finishes.
        LeanTween.moveLocal(gameObject, new Vector3(-4, 2), 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(scene.endGame);
    }
}
