using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float rotationRate;
    // Start is called before the first frame update
    void Start()
    {
        // The inspector value is in turns per second; converting to degrees once here means Start
        // must run before Update uses it.
        rotationRate *= 360;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, rotationRate * Time.deltaTime, Space.Self);
    }
}
