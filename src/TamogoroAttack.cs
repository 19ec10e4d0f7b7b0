/*
 * A trigger zone that starts the attack of any flying enemy tagged Tamogoro that enters it.
 * Enemies that are damaged or already attacking are left alone.
 */
using UnityEngine;

public class TamogoroAttack : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Tamogoro")
        {
            Tamogoro tamogoro = other.gameObject.GetComponent<Tamogoro>(); 

            if(tamogoro.m_State == Tamogoro.TamogoroState.Fly)
            {
                tamogoro.Attack();
            }
        }
    }
}
