using UnityEngine;

public class ZakoAttack : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Zako")
        {
            Zako zako = other.gameObject.GetComponent<Zako>(); 

            // Only walking enemies start an attack; damaged ones re-enter only if they touch the
            // trigger again.
            if(zako.m_State == Zako.ZakoState.Walk)
            {
                zako.Attack();
            }
        }
    }
}
