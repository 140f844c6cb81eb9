/*
 * Moves the navigation arrow to the next target when the player walks into this trigger. It raises
 * NavigationManager.passTargerts by one and then destroys its own GameObject.
 */
using UnityEngine;

public class TargetPassDetector : MonoBehaviour
{
    public bool isNext = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (isNext == false)
            {
                print("Trigger  " + gameObject.name);
                // The bound keeps passTargerts a valid index into targets. At the last target
                // nothing changes, and this trigger stays in the scene.
                if (NavigationManager.instance.passTargerts < NavigationManager.instance.targets.Length - 1)
                {
                    NavigationManager.instance.passTargerts += 1;
                    isNext = true;
                    Destroy(gameObject);
                }
            }
        }
    }
}
