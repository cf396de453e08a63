/*
 * Runs the pizza-making round. A random customer walks in, and each step enables only the tray
 * items for the current category. `DragPizza` reports a drop to `afterDropFoods`, which updates
 * the pizza and the order's score, moves the glow and tutorial, and enables the next category. The
 * vegetable drop starts a timed oven sequence, chained through coroutines and tween callbacks.
 * That sequence ends with the baked pizza made draggable. Dropping the pizza calls `endGame`,
 * which records the serve, saves, and shows one of two result popups, chosen by unlock news and
 * the order score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PizzaScript : MonoBehaviour
{
    /// <summary>
    /// Counts categories enabled so far; after `enableTools` it points one past the active entry of
    /// `foodStep`, which is why drags read `step - 1`.
    /// </summary>
    public int step;
    public string[] foodStep = new string[] { "Dough", "Sauce", "Cheese", "Meat", "Vegetable", "Bake", "Serve" };
    public string currentFoods = string.Empty;

    public Chara chara;
    public Pizza pizza;

    public GameObject[] foodsArr;
    public GameObject table;
    public Animator ovenDoor;

    public GameObject[] lockArr;

    GameObject gameover;
    public GameObject canvas;

    bool gameWasEnded;
    public PizzaOrder order;

    public GameObject[] glowArr;

    bool gameIsEnded;

    /// <summary>
    /// Each row is x, y and z rotation for one hand-tutorial placement. `tutorCount` advances per
    /// tutorial shown. A first round shows six: at start, after dough, sauce, cheese and meat, and
    /// the drag hint after baking.
    /// </summary>
    float[,] posTutorArr = new float[,] { { -7f, 1, 180 }, { -1.2f, 1f, 180 }, { 3.6f, 1f, 180 }, { -6.3f, -0.7f, 180 }, { 3.8f, -0.7f, 180 }, { -3f, -3.3f, -90 } };
    public HandTutor handTutor;
    int tutorCount = 0;

    GameObject glitter;

    // Start is called before the first frame update
    void Start()
    {
        showChara();
        StartCoroutine(delayStart());
        showGlow(0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator delayStart()
    {
        yield return new WaitForSeconds(0.2f);
        showTutor(false);
        enableTools();
    }

    /// <summary>
    /// `currentFoods` was set by `DragPizza.startDrag`; the pizza and the order both read it before
    /// `enableTools` advances the step.
    /// </summary>
    public void afterDropFoods(int id)
    {
        pizza.showFoods(currentFoods, id);
        order.getScore(currentFoods, id);

        // Each case glows the next tray area. The vegetable case starts baking instead, leaving
        // the glow off from the drag's `revTutor`.
        switch (currentFoods)
        {
            case "Dough":
                showGlow(1);
                Soundmanager.instance.playSFX("sfx_drop1");
                showTutor(false);
                break;

            case "Sauce":
                showGlow(2);
                Soundmanager.instance.playSFX("sfx_sauce");
                showTutor(false);
                break;

            case "Cheese":
                showGlow(3);
                Soundmanager.instance.playSFX("sfx_drop1");
                showTutor(false);
                break;

            case "Meat":
                showGlow(4);
                Soundmanager.instance.playSFX("sfx_drop1");
                showTutor(false);
                break;

            case "Vegetable":
                Soundmanager.instance.playSFX("sfx_drop1");
                StartCoroutine(cookPizza());
                break;
        }
        showEffect(pizza.gameObject);
        enableTools();
    }

    void showChara()
    {
        // Integer range excludes 4, so one of three customer prefabs is chosen.
        int charaID = Random.Range(1, 4);
        chara = Instantiate(Resources.Load<GameObject>("Prefabs/Chara/Chara " + charaID).GetComponent<Chara>());
        chara.transform.SetParent(table.transform);
        chara.transform.localScale = new Vector3(-1.7f, 1.7f);
        chara.transform.localPosition = new Vector3(-7, 3);
        LeanTween.alpha(chara.gameObject, 0, 0);
        chara.bodyAnim.Play("walk");
        LeanTween.moveLocalX(chara.gameObject, -4, 1);
        // Fades in while walking from x -7 to -4 over one second, then switches to idle.
        LeanTween.alpha(chara.gameObject, 1, 1).setOnComplete(stopWalk);
    }

    void stopWalk()
    {
        chara.bodyAnim.Play("idle");
    }

    /// <summary>
    /// Waits two seconds after the last topping, then slides the table up; `openDoor` continues
    /// when the slide ends.
    /// </summary>
    IEnumerator cookPizza()
    {
        yield return new WaitForSeconds(2);
        Soundmanager.instance.playSFX("sfx_wuz");
        LeanTween.moveLocalY(table, 1.8f, 1f).setEase(LeanTweenType.easeInBack).setOnComplete(openDoor);
    }

    void openDoor()
    {
        Soundmanager.instance.playSFX("sfx_doorOpen");
        ovenDoor.Play("tutup_buka");
        StartCoroutine(getInside());
    }

    /// <summary>
    /// Moves the pizza behind the oven door's layer. The bake sprites are swapped while the door is
    /// closed, and the baking loop plays for three seconds before the ring.
    /// </summary>
    IEnumerator getInside()
    {
        yield return new WaitForSeconds(1);
        Soundmanager.instance.playSFX("sfx_wuz");
        pizza.changeLayer("Item 1");
        LeanTween.moveLocalY(pizza.gameObject, 1, 0.5f).setEase(LeanTweenType.easeInBack);
        yield return new WaitForSeconds(0.5f);
        ovenDoor.Play("tutup_nutup");
        yield return new WaitForSeconds(0.5f);
        Soundmanager.instance.playSFX("sfx_doorClose");
        pizza.changeCook();
        Soundmanager.instance.playSfXLoop("sfx_microwave_bake");
        yield return new WaitForSeconds(3);
        Soundmanager.instance.stopSfXLoop();
        Soundmanager.instance.playSFX("sfx_microwave_ring");
        yield return new WaitForSeconds(0.5f);
        Soundmanager.instance.playSFX("sfx_doorOpen");
        ovenDoor.Play("tutup_buka");
        LeanTween.moveLocalY(pizza.gameObject, -3.1f, 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(finishCook);
    }

    void finishCook()
    {
        pizza.changeLayer("Item 2");
        // The pizza's collider is enabled only once it is back out of the oven, so it cannot be
        // served unbaked.
        pizza.GetComponent<Collider2D>().enabled = true;
        LeanTween.moveLocalY(table, -3.5f, 1f).setEase(LeanTweenType.easeInBack).setOnComplete(backNormal);
    }

    void backNormal()
    {
        showTutor(true);
    }

    public void enableTools()
    {
        // Disables every tray collider, then re-enables unlocked items whose type matches
        // `foodStep[step]`. For example, at step 0 only unlocked dough items become draggable, and
        // `step` becomes 1.
        for (int i = 0; i < foodsArr.Length; i++)
        {
            foodsArr[i].GetComponent<Collider2D>().enabled = false;

            if (foodsArr[i].GetComponent<DragPizza>().foodType == foodStep[step]&&!foodsArr[i].GetComponent<DragPizza>().locked)
            {
                foodsArr[i].GetComponent<Collider2D>().enabled = true;
            }
        }
        step++;
    }

    public void endGame()
    {
        // Guarded so repeated drops of the pizza record only one serve.
        if (!gameWasEnded)
        {
            gameWasEnded = true;
            pizza.gameObject.SetActive(false);
            chara.bodyAnim.Play("eat");
            Soundmanager.instance.playSFX("sfx_nyam");

            // A perfect order, all five ingredients correct, counts as two serves; any other
            // result counts as one.
            if (order.scorePlayer == 5)
            {
                Reg.Serve_Pizza += 2;
            }
            else
            {
                Reg.Serve_Pizza += 1;
            }

            GameLib.checkReward();
            GameLib.save();
            StartCoroutine(charaHappy());
        }
    }

    IEnumerator charaHappy()
    {
        yield return new WaitForSeconds(1);
        chara.bodyAnim.Play("happy");
        Soundmanager.instance.playSFX("sfx_happy");
        yield return new WaitForSeconds(1);
        showGameover();
    }

    void showGameover()
    {

        string gameoverPath = string.Empty;
        string noteContain = string.Empty;

        // The unlock-news flag is consumed here, so the next round shows the plain popup unless it
        // is set again.
        if (Reg.somethingNew)
        {
            Reg.somethingNew = false;
            gameoverPath = "Prefabs/UI/Get Item Popup";
            if (order.scorePlayer == 5)
            {
                noteContain = "Congratulation! You've unlocked :";
            }
            else
            {
                noteContain = "Not bad, you've unlocked :";
            }
        }
        else
        {
            gameoverPath = "Prefabs/UI/Gameover Popup";
            if (order.scorePlayer == 5)
            {
                noteContain = "Congratulation! You've finish your task.";
            }
            else
            {
                noteContain = "It's not what your friend ordered, but it's not bad.";
            }
        }



        gameover = Instantiate(Resources.Load<GameObject>(gameoverPath));
        gameover.transform.SetParent(canvas.transform);
        gameover.transform.localScale = new Vector3(1, 1);
        gameover.transform.localPosition = new Vector3(0, 0);
        gameover.GetComponent<GameOver>().note.text = noteContain;
        if (order.scorePlayer == 5)
        {
            gameover.GetComponent<GameOver>().titleIcon.sprite = Resources.Load<Sprite>("Prefabs/UI/txt_awesome");
        }
        else
        {
            gameover.GetComponent<GameOver>().titleIcon.sprite = Resources.Load<Sprite>("Prefabs/UI/txt_goodJob");
        }
        gameover.GetComponent<GameOver>().currentScene = "pizza";
    }

    public void showTutor(bool drag)
    {
        // Tutorials appear only while no pizza has been served, so effectively in the first round.
        if (Reg.Serve_Pizza == 0)
        {
            handTutor = Instantiate(Resources.Load<HandTutor>("Prefabs/UI/HandTutor"));
            handTutor.dragTutor = drag;
            handTutor.itsPizzaScene = true;
            handTutor.transform.SetParent(gameObject.transform);
            handTutor.transform.localScale = new Vector3(1, 1);
            handTutor.transform.localPosition = new Vector3(posTutorArr[tutorCount, 0], posTutorArr[tutorCount, 1]);
            LeanTween.rotateZ(handTutor.gameObject, posTutorArr[tutorCount, 2],0);

            tutorCount++;
        }
    }

    /// <summary>
    /// Clears any hand tutorial and all glows when an item or the pizza is picked up.
    /// </summary>
    public void revTutor()
    {
        if (handTutor != null)
        {
            Destroy(handTutor.gameObject);
            handTutor = null;
        }
        showGlow(-1);
    }

    public void showGlow(int id)
    {
        // Turns on only the entry at index `id`; passing -1, as `revTutor` does, turns all of them
        // off.
        for (int i = 0; i < glowArr.Length; i++)
        {
            glowArr[i].SetActive(false);
            if (i == id)
            {
                glowArr[i].SetActive(true);
            }
        }
    }

    public void showEffect(GameObject targetParent)
    {
        Soundmanager.instance.playSFX("sfx_glitter");
        glitter = Instantiate(Resources.Load<GameObject>("Prefabs/Effect/Start Glitter"));
        glitter.transform.SetParent(targetParent.transform);
        glitter.transform.localPosition = new Vector3(0, 0);
        glitter.transform.localScale = new Vector3(1, 1);
    }
}
