/*
 * Gives an object a random starting orientation, then moves it steadily along its own axis.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public bool gravity;
    private Vector3 dir;
    public float speed = 30;

    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;

    private void Start()
    {
        // Random angles in degrees are masked by rotation, so the default only rolls about z.
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    private void Update()
    {
        // In local space the axis follows the random starting orientation.
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
