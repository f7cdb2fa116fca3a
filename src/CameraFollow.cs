/*
 * Each physics step, moves the camera toward the player with a damped spring and eases the main
 * camera's orthographic size toward zoom. Player changes zoom and offset during dialogue.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public GameObject player;

    public float zoom;

    public float offset;

    Vector3 previousPlayerPos, playerRelPos;
    float zoomSpeed;

    Vector3 speed;

    void Start()
    {
        transform.position = player.transform.position + Vector3.back * 10;
        speed = Vector3.zero;
        previousPlayerPos = player.transform.position;
    }

    void FixedUpdate()
    {
        playerRelPos = (playerRelPos + (player.transform.position + previousPlayerPos) / 2 - transform.position + Vector3.up * offset + Vector3.back * 10) / 2;
        // Speed keeps 70% of its last value plus a pull scaled by the Player's vMax. Offset is
        // added here and again in playerRelPos, so it counts twice.
        speed = (speed + (playerRelPos + Vector3.up * offset) * .005f * player.GetComponent<Player>().vMax) * .70f;
        transform.position += speed;
        zoomSpeed = (zoomSpeed + (zoom - Camera.main.orthographicSize) * .02f) * .7f;
        Camera.main.orthographicSize += zoomSpeed;
        previousPlayerPos = player.transform.position;
    }
}
