/*
 * Moves a spawned bullet right at the speed set by Shoot. On hitting an object tagged Zako or
 * Tamogoro, it reports the hit to that enemy's OnShot and destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody2D m_RigidBody;
    float m_Velocity;

    public void Shoot(float speed) {
        m_Velocity = speed;
    }

    void Update() {
        // The velocity is reapplied every frame, and it stays zero until Shoot has set a speed.
        m_RigidBody.velocity = Vector3.right * m_Velocity;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The two tag checks are separate ifs, and the bullet is destroyed only when one of them
        // matches.
        if(coll.collider.tag == "Zako")
        {
            Zako zako = coll.collider.GetComponent<Zako>();
            zako.OnShot(this);

            Destroy(this.gameObject);
        }
        if(coll.collider.tag == "Tamogoro")
        {
            Tamogoro tamogoro = coll.collider.GetComponent<Tamogoro>();
            tamogoro.OnShot(this);

            Destroy(this.gameObject);
        }
    }
}
