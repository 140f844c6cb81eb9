/*
 * disableTime seconds after each enable, deactivates the object when isDiable is set, or passes it
 * to vp_Utility.Destroy otherwise.
 */
using UnityEngine;

public class ObjectDisabler : MonoBehaviour
{
    public bool isDiable;

    public float disableTime = 2;

    void OnEnable()
    {
        Invoke("ObjectDisablerMethod", disableTime);
    }

    void ObjectDisablerMethod()
    {
        if (isDiable)
        {
            gameObject.SetActive(false);
        }
        else
        {
            vp_Utility.Destroy(gameObject);

        }
    }
}
