using UnityEngine;
public class BulletCatcher : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Destroys any colliding object, with no check of its tag or type.
        Destroy(coll.gameObject);
    }
}
