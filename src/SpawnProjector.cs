/*
 * Fires a projectile on Fire1 and animates the hand object main. A press raises the hand's target
 * height and a release lowers it; FixedUpdate springs main toward that height relative to the
 * player.
 */
using UnityEngine;

public class SpawnProjector : MonoBehaviour
{
    public GameObject projectile, main, player;
    float handHeight = -.95f, handSpeed;
    public float speed = 500;
    public Transform Spawnpoint;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            handHeight = -.65f;
            GetComponent<AudioSource>().Play();
            GameObject bullet = Instantiate(projectile, Spawnpoint.position, Quaternion.identity);
            // Each bullet is destroyed 3 seconds after it is spawned.
            Destroy(bullet, 3);
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(speed, 0));
            bullet.transform.Rotate(0, 0, -90);
        }
        if (Input.GetButtonUp("Fire1"))
        {
            handHeight = -.95f;
        }
    }
    void FixedUpdate()
    {
        main.transform.position += Vector3.up * handSpeed;
        // The gap is handHeight plus the player's y minus main's y. For example, a gap of 0.3 from
        // rest gives (0 + 0.03) × 0.7 = 0.021, applied on the next step.
        handSpeed = (handSpeed + ((handHeight - main.transform.position.y + player.transform.position.y) * .1f)) * .7f;
    }
}
