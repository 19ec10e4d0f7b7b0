/*
 * A trigger zone that calls Die on an entering object tagged Bayonetta, passing whether this zone
 * counts as airborne.
 */
using UnityEngine;

public class Killer : MonoBehaviour
{
    public bool m_InAir;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Bayonetta")
        {
            Bayonetta bayonetta = other.GetComponent<Bayonetta>();
            bayonetta.Die(m_InAir);
        }
    }
}
