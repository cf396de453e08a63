/*
 * Picks and shows the customer's random pizza order, then grades each dropped ingredient against
 * it. `Start` collapses the order card, finds how many items of each category are unlocked, picks
 * one id per category within that range, and grows the card in after a second.
 * `PizzaScript.afterDropFoods` calls `getScore` once per ingredient. Each call marks that
 * category's check sprite right or wrong and adds a point on a match. It also moves a green arrow
 * one slot forward. `scorePlayer` ranges from 0 to 5, and `PizzaScript` compares it with 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PizzaOrder : MonoBehaviour
{
    public int scorePlayer;

    public GameObject dough;
    public GameObject sauce;
    public GameObject cheese;
    public GameObject meat;
    public GameObject veg;

    public GameObject[] arrow;
    public GameObject[] checkArr;

    /// <summary>
    /// Counts `getScore` calls and selects which arrow turns green.
    /// </summary>
    int arrowStep = 0;

    public int id_dough;
    public int id_sauce;
    public int id_cheese;
    public int id_meat;
    public int id_veg;

    /// <summary>
    /// Start at 1 because `checkIngredients` adds one per leading unlocked entry, and `setOrder`
    /// uses the result as an exclusive upper bound.
    /// </summary>
    int max_dough = 1;
    int max_sauce = 1;
    int max_cheese = 1;
    int max_meat = 1;
    int max_veg = 1;

    // Start is called before the first frame update
    void Start()
    {
        // The card starts with zero width; `showUp` widens it to 0.8 after one second.
        LeanTween.scaleX(gameObject, 0, 0);
        checkIngredients();
        setOrder();
        StartCoroutine(showUp());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each max counts the leading run of unlocked entries plus one. For example, [true, true,
    /// false, false] gives 3. An unlocked entry after a locked one is never counted.
    /// </summary>
    void checkIngredients()
    {
        for (int i = 0; i < Reg.pizza_dough.Length; i++)
        {
            if (!Reg.pizza_dough[i])
            {
                break;
            }
            max_dough++;
        }

        for (int i = 0; i < Reg.pizza_meat.Length; i++)
        {
            if (!Reg.pizza_meat[i])
            {
                break;
            }
            max_meat++;
        }

        for (int i = 0; i < Reg.pizza_cheese.Length; i++)
        {
            if (!Reg.pizza_cheese[i])
            {
                break;
            }
            max_cheese++;
        }

        for (int i = 0; i < Reg.pizza_sauce.Length; i++)
        {
            if (!Reg.pizza_sauce[i])
            {
                break;
            }
            max_sauce++;
        }

        for (int i = 0; i < Reg.pizza_veg.Length; i++)
        {
            if (!Reg.pizza_veg[i])
            {
                break;
            }
            max_veg++;
        }
    }

    void setOrder()
    {
        // `Random.Range` with ints excludes the upper bound, so ids cover only unlocked items. For
        // example, with dough flags [true, true, false], `max_dough` is 3 and the order asks for
        // dough 1 or 2. These ids use the same one-based numbering as `DragPizza.foodID`.
        id_dough = Random.Range(1, max_dough);
        id_meat = Random.Range(1,max_meat);
        id_cheese = Random.Range(1,max_cheese);
        id_sauce = Random.Range(1,max_sauce);
        id_veg = Random.Range(1,max_veg);

        dough.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/roti"+id_dough);
        meat.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/PizzaMeat_"+id_meat);
        cheese.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Burger/Cheese_"+id_cheese);
        sauce.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/Spoon_"+id_sauce);
        veg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Pizza/PizzaVeg_"+id_veg);


        Vector3 meatScale;
        // Meat 4 keeps scale 1; every other meat is drawn at 1.3.
        if (id_meat == 4)
        {
            meatScale = new Vector3(1, 1);
        }
        else
        {
            meatScale = new Vector3(1.3f, 1.3f);
        }
        LeanTween.scale(meat, meatScale, 0);
    }

    IEnumerator showUp()
    {
        yield return new WaitForSeconds(1);
        LeanTween.scaleX(gameObject, 0.8f, 0.5f).setEase(LeanTweenType.easeOutBounce);
    }

    /// <summary>
    /// Check slots follow the build order: 0 dough, 1 sauce, 2 cheese, 3 meat, 4 vegetable. A
    /// category name outside these five changes no check slot or score, but still advances the
    /// arrow.
    /// </summary>
    public void getScore(string cat, int id)
    {
        switch (cat)
        {
            case "Dough":
                checkArr[0].SetActive(true);
                if (id == id_dough)
                {
                    scorePlayer++;
                    checkArr[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
                }
                else
                {
                    checkArr[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
                }
                break;

            case "Meat":
                checkArr[3].SetActive(true);
                if (id == id_meat)
                {
                    scorePlayer++;
                    checkArr[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
                }
                else
                {
                    checkArr[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
                }
                break;
            case "Cheese":
                checkArr[2].SetActive(true);
                if (id == id_cheese)
                {
                    scorePlayer++;
                    checkArr[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
                }
                else
                {
                    checkArr[2].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
                }
                break;

            case "Vegetable":
                checkArr[4].SetActive(true);
                if (id == id_veg)
                {
                    scorePlayer++;
                    checkArr[4].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
                }
                else
                {
                    checkArr[4].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
                }
                break;
            case "Sauce":
                checkArr[1].SetActive(true);
                if (id == id_sauce)
                {
                    scorePlayer++;
                    checkArr[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/betul");
                }
                else
                {
                    checkArr[1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/salah");
                }
                break;

        }

        arrowStep++;

        // Resets the first four arrows to red, then greens the one at `arrowStep - 1`. After the
        // first drop `arrow[0]` is green; after the fifth, `arrowStep` is 5 and none of the four
        // is green.
        for (int i = 0; i < 4; i++)
        {
            arrow[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/RedArrow");
            if (arrowStep - 1 == i)
            {
                arrow[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/GreenArrow");
            }
        }
    }
}
