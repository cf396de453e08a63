using UnityEngine;

public class Princess : MonoBehaviour
{
    public Animator princessAnim;

    bool isHappy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// Each click toggles between the happy and idle animations, with a sound matching the new
    /// state.
    /// </summary>
    private void OnMouseDown()
    {
        if (isHappy)
        {
            isHappy = false;
            Soundmanager.instance.playSFX("sfx_aw");
            princessAnim.Play("idle");           
        }
        else
        {
            isHappy = true;
            Soundmanager.instance.playSFX("sfx_happy");
            princessAnim.Play("happy");           
        }
    }
}
