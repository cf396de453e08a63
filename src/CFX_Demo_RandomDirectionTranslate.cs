/*
 * Moves an object every frame along a direction fixed at start, with optional gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public bool gravity;
    private Vector3 dir;
    public float speed = 30;

    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    private void Start()
    {
        // Components are positive before normalizing; scaling by axis keeps only chosen axes, so
        // the default leaves (0, 0, z).
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    private void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
        {
            // Gravity is a fixed per-frame offset in local space, not an accumulating velocity.
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
