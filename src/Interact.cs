using UnityEngine;

public class Interact : MonoBehaviour
{
    public GameObject player;
    public string[] dialogues;
    // Start is called before the first frame update
    void Start()
    {
        // The child sprite is the attention marker; Player shows it when dialogue starts and hides
        // it on trigger exit.
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
