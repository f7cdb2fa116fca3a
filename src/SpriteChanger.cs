using UnityEngine;

public class SpriteChanger : MonoBehaviour
{
    public Sprite[] spriteVersions;
    public float secondsPerVersion = .4f;
    SpriteRenderer spr;
    public int version;
    float versionTime;
    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        versionTime += Time.deltaTime;
        if (versionTime > secondsPerVersion)
        {
            // Subtracting rather than zeroing keeps the leftover time, so frame timing does not
            // drift the cycle.
            versionTime -= secondsPerVersion;
            version++;
            // Wraps to zero after the last sprite; an empty array divides by zero here.
            version %= spriteVersions.Length;
            spr.sprite = spriteVersions[version];
        }
    }
}
