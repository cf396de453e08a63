using UnityEngine;

/// <summary>
/// Holds the sprite pieces of a topping, so Pizza.changeLayer can move them between sorting layers.
/// </summary>
public class ToppingScript : MonoBehaviour
{
    public GameObject[] part;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
