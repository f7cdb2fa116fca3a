/*
 * Moves the player sideways from the Horizontal axis and runs NPC dialogue. While the player is
 * inside an npc-tagged trigger, each Interact press shows the next line from that NPC's Interact
 * component, zooms the camera in and shows the NPC's attention sprite. Leaving a trigger hides the
 * box, restores the camera and rewinds the line index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    Rigidbody2D rb;
    public float acceleration, vMax;
    Interact interact;
    bool interactable;
    SpriteRenderer attention;
    public Text dialog;
    public GameObject textBox;
    Image box;
    int dialogIndex;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        dialog.text = "";
        dialogIndex = 0;
        box = textBox.GetComponent<Image>();
        box.enabled = false;
    }
    void Update()
    {
        Move();
        if (interactable)
            Interact();
    }
    void Move()
    {
        float axis = Input.GetAxisRaw("Horizontal");
        if (axis != 0)
        {

            // Push shrinks as speed nears vMax in the pressed direction. For example, with vMax 5,
            // axis 1 and velocity 3, the factor is 2; at velocity 5 or more it is 0. Pressing
            // against the motion makes the factor larger.
            float force = axis * acceleration * Time.deltaTime * Mathf.Max(vMax - rb.velocity.x * axis, 0);
            rb.AddForce(new Vector2(force, 0));

            // Children 2 and 3 must hold SpriteChangers and child 4 an AudioSource, so the order
            // of children matters.
            transform.GetChild(2).GetComponent<SpriteChanger>().secondsPerVersion = .05f;
            transform.GetChild(3).GetComponent<SpriteChanger>().secondsPerVersion = .05f;
            transform.GetChild(4).GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            rb.AddForce(new Vector2(-rb.velocity.x * .9f, 0));

            transform.GetChild(2).GetComponent<SpriteChanger>().secondsPerVersion = .4f;
            transform.GetChild(3).GetComponent<SpriteChanger>().secondsPerVersion = .4f;
            transform.GetChild(4).GetComponent<AudioSource>().enabled = false;
        }
    }
    void Interact()
    {
        if (Input.GetButtonDown("Interact"))
        {
            // Past the last line, a press hides the box. The index only resets on trigger exit, so
            // further presses keep it hidden.
            if (dialogIndex < interact.dialogues.Length)
            {
                Camera.main.GetComponent<CameraFollow>().zoom = 5;
                Camera.main.GetComponent<CameraFollow>().offset = 0;
                attention.enabled = true;
                box.enabled = true;
                dialog.text = interact.dialogues[dialogIndex];
                dialogIndex++;
            }
            else
            {
                box.enabled = false;
                dialog.text = "";
            }
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "npc")
        {
            interact = other.GetComponent<Interact>();
            interactable = true;
            attention = other.transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
    }
    /// <summary>
    /// Runs on leaving any trigger, not only npc ones, and sets zoom 10 and offset 3.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        Camera.main.GetComponent<CameraFollow>().zoom = 10;
        Camera.main.GetComponent<CameraFollow>().offset = 3;
        if (attention != null)
            attention.enabled = false;
        dialog.text = "";
        box.enabled = false;
        interactable = false;
        dialogIndex = 0;
    }
}
