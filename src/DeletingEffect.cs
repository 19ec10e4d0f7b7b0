/*
 * Lets other code remove an effect object by destroying its own GameObject.
 */
using UnityEngine;

public class DeletingEffect : MonoBehaviour
{
    public void DeleteMe()
    {
        Destroy(this.gameObject);
    }
}
