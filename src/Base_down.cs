/*
 * Destroys the other object whenever Unity reports a collision with this one.
 */
using UnityEngine;

[System.Serializable]
public class Base_down : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        // Unity defers the destruction until the current frame's update loop finishes.
        Destroy(col.gameObject);
    }
}
