using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Points a HUD arrow toward the current target and shows the distance to the current destination
/// point.
/// </summary>
public class NavigationManager : MonoBehaviour
{
    public static NavigationManager instance;
    public Transform arrow;
    public Transform playerTransform; // Add your player prefab here

    public Transform[] targets;
    public int passTargerts;

    public Text disText;

    public GameObject[] destinationPoint;
    public int distPoint;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        print("Working");
        Vector3 targetDir;
        // TargetPassDetector stops passTargerts at the last target.
        targetDir = playerTransform.InverseTransformPoint(targets[passTargerts].position);
        float angle = Mathf.Atan2(targetDir.x, targetDir.z) * Mathf.Rad2Deg;

        // The added 180 together with the fixed 180 on Y matches the arrow sprite's orientation.
        angle += 180;

        arrow.transform.localEulerAngles = new Vector3(0, 180, angle);
        // Distance uses destinationPoint[distPoint], which is separate from the arrow's target
        // index.
        float dist = Vector3.Distance(destinationPoint[distPoint].transform.position, playerTransform.transform.position);
        disText.text = Mathf.RoundToInt(dist) + " m";
    }
}
