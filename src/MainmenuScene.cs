/*
 * Drives the main menu. `Start` loads saved data and starts music, the princess rocking, the
 * shop-sign animations and `delayShow`. `delayShow` slides in the title and buttons one after
 * another, then starts an endless pulse on the play button. `moveLeft`/`moveRight` and
 * `scaleUp`/`scaleDown` each call the other on tween completion, so both loops run for the scene's
 * lifetime. The play, more-games and list buttons each spawn a glitter effect over the pressed
 * button and play a click sound. Play then waits 1.5 s before switching to `MainScene`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainmenuScene : MonoBehaviour
{
    public GameObject princess;
    public Animator princessAnim;

    public GameObject title;
    public GameObject btnPlay;
    public GameObject btnMore;
    public GameObject btnAch;

    public Animator shopSign1;
    public Animator shopSign2;
    public Animator shopSign3;

    GameObject glitter;
    public GameObject canvas;
    public GameObject buttonContainer;
    GameObject listPopup;

    // Start is called before the first frame update
    void Start()
    {
        // Loaded first, before anything here reads saved progress.
        GameLib.load();
        Soundmanager.instance.PlayBGM(true);
        moveLeft();

        StartCoroutine(delayShow());

        shopSign1.Play("Burger Shop");
        shopSign2.Play("IceCream Shop");
        shopSign3.Play("Pizza Shop");

    }

    // Update is called once per frame
    void Update()
    {
            
    }

    /// <summary>
    /// Staggered slide-ins: the title at 0.5 s, play at 0.8 s, achievements at 1.0 s, and
    /// more-games at 1.2 s only if it is active. The pulse starts after that.
    /// </summary>
    IEnumerator delayShow()
    {
        yield return new WaitForSeconds(0.5F);
        LeanTween.moveLocalY(title, 0, 0.5F).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.3F);
        LeanTween.moveLocalY(btnPlay, -70, 0.5F).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.2F);
        LeanTween.moveLocalY(btnAch, -150, 0.5F).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.2F);
        if (btnMore.activeInHierarchy)
        {
            LeanTween.moveLocalY(btnMore, -150, 0.5F).setEase(LeanTweenType.easeOutBack);
        }
        scaleUp();
    }

    /// <summary>
    /// Swings between +5 and -5 degrees, one second per side; each tween's completion starts the
    /// opposite one.
    /// </summary>
    void moveLeft()
    {
        LeanTween.rotateZ(princess, 5.0f, 1.0f).setOnComplete(moveRight);
    }

    void moveRight()
    {
        LeanTween.rotateZ(princess, -5.0f, 1.0f).setOnComplete(moveLeft);
    }

    /// <summary>
    /// Alternates the play button between scale 1.5 and 1.7, one second each way.
    /// </summary>
    void scaleUp()
    {
        LeanTween.scale(btnPlay, new Vector3(1.5F, 1.5F), 1).setOnComplete(scaleDown);
    }

    void scaleDown()
    {
        LeanTween.scale(btnPlay, new Vector3(1.7F, 1.7F), 1).setOnComplete(scaleUp);
    }

    public void playGame()
    {
        showEffect(btnPlay);
        Soundmanager.instance.playSFX("sfx_button");
        // Music is switched with `false` before the 1.5 s delay in `delayPlay`, which leaves time
        // for the glitter and click sound.
        Soundmanager.instance.PlayBGM(false);
        StartCoroutine(delayPlay());
    }

    public void moreGame()
    {
        showEffect(btnMore);
        Soundmanager.instance.playSFX("sfx_button");
        JalmevanAPI.ShowMoreGames();
    }

    public void showList()
    {
        showEffect(btnAch);
        Soundmanager.instance.playSFX("sfx_button");
        showPopup();
    }

    IEnumerator delayPlay()
    {
        yield return new WaitForSeconds(1.5F);
        SceneSwitchR.To("MainScene", GameLib.countingAds());
    }

    public void showEffect(GameObject ui)
    {
        Soundmanager.instance.playSFX("sfx_glitter");
        Vector3 oriPos = ui.transform.localPosition;
        // The `glitter` field only keeps the latest effect; each press makes a new instance.
        glitter = Instantiate(Resources.Load<GameObject>("Prefabs/Effect/StartGlitter_UI"));
        glitter.transform.SetParent(buttonContainer.transform);
        glitter.transform.localPosition = oriPos;
        glitter.transform.localScale = new Vector3(1, 1);
    }

    void showPopup()
    {
        listPopup = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Itemlist Popup"));
        // The popup is told it was opened from the main menu.
        listPopup.GetComponent<ListPopup>().itsMainmenu = true;
        listPopup.transform.SetParent(canvas.transform);
        listPopup.transform.localScale = new Vector3(1, 1);
        listPopup.transform.localPosition = new Vector3(0, 0);
        // Hands the popup this object's `GameOver` component as its parent reference.
        listPopup.GetComponent<ListPopup>().popupParent = this.gameObject.GetComponent<GameOver>();
    }
}
