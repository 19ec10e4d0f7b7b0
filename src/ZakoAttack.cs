using UnityEngine;

public class ZakoAttack : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "Zako")
        {
            Zako zako = other.gameObject.GetComponent<Zako>(); 

            // Only walking enemies start an attack; a damaged one attacks again once it walks, if
            // it is still in the zone.
            if(zako.m_State == Zako.ZakoState.Walk)
            {
                zako.Attack();
            }
        }
    }
}
