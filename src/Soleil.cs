using UnityEngine;

public class Soleil : MonoBehaviour
{
    public GameObject player;
    public GameObject camera;
    float startPos;
    // Start is called before the first frame update
    void Start()
    {
        // The offset is taken against the player but applied to the camera, which starts at the
        // player's x.
        startPos = transform.position.x - player.transform.position.x;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        transform.position = new Vector3(camera.transform.position.x + startPos, transform.position.y, transform.position.z);
    }
}
