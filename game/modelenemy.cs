/*
 * Plays an enemy's end sequence on a timer: between one and two seconds it plays the E<type>Frus
 * clip, then it shows the second texture and spawns three particle bursts before clearing
 * datapipe.stop and destroying itself.
 */
using UnityEngine;

public class modelenemy : MonoBehaviour
{
    public static string state; //Enemy Infomation : live, frus, die, idle
    public GameObject particle;
    public Material material;
    public int enemytype; //Enemy Type
    private bool animated;
    public Texture[] frustex;
    private int explosion;
    /// <summary>
    /// Seconds since Start, or since the last particle burst once the animated phase begins.
    /// </summary>
    private float timeflow;
// Use this for initialization
    void Start()
    {
        state = "idle";
        timeflow = 0;
        animated = false;
        explosion = 0;
    }

// Update is called once per frame
    void Update()
    {
        if (!animated)
        {
            if ((timeflow > 1) && (timeflow < 2))
            {
                animation.Play("E" + enemytype + "Frus");
                material.mainTexture = frustex[0];
            }
            else if (timeflow >= 2)
            {
                animated = true;
                material.mainTexture = frustex[1];
            }
        }
        else
        {
            // Bursts fire while explosion is 0, 1 or 2, each more than 0.2 s after the last, so
            // three particles are spawned in total.
            if ((timeflow > 0.2f) && (explosion <= 2))
            {
                material.mainTexture = frustex[2];
                Instantiate(particle);
                timeflow = 0;
                explosion += 1;
            }

            if ((timeflow > 0.5f) && (explosion > 2))
            {
                datapipe.stop = false;
                Destroy(gameObject);
            }
        }

        timeflow += Time.deltaTime;
    }
}
