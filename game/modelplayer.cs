/*
 * Drives the displayed character model from the shared static state string. Idle left and right
 * rotate it 3 degrees a frame, die removes it, and throw plays a character-specific clip with a
 * timed pose before the model destroys itself after five seconds. Whenever datapipe.character no
 * longer matches chartype, it asks the SETCHARACTER object for a new model and removes this one.
 */
using UnityEngine;

public class modelplayer : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one state and other scripts can set it to drive this model.
    /// </summary>
    public static string state; //player state : idle, idleright, idleleft, die, throw
    public int chartype; //Character Type
    private float timeflow;

// Use this for initialization
    void Start()
    {
        state = "idle";
    }

// Update is called once per frame
    void Update()
    {
        if (state == "idleright")
        {
            transform.Rotate(new Vector3(0, -3, 0));
        }
        else if (state == "idleleft")
        {
            transform.Rotate(new Vector3(0, 3, 0));
        }
        else if (state == "die")
        {
            state = "idle";
            Destroy(gameObject);
        }
        else if (state == "throw")
        {
            string tname = string.Empty;

            // chartype 0 to 3 picks the clip name; any other value leaves tname empty.
            switch (chartype)
            {
                case 0:
                    tname = "MThrow";
                    break;
                case 1:
                    tname = "RThrow";
                    break;
                case 2:
                    tname = "CThrow";
                    break;
                case 3:
                    tname = "PThrow";
                    break;
            }

            // timeflow is exactly zero only on the first throw frame, so the one-time turn,
            // scale-up and drop happen once.
            if (timeflow == 0)
            {
                gameObject.transform.Rotate(new Vector3(0, -50, 0));
                gameObject.transform.localScale += new Vector3(1, 1, 1);
                gameObject.transform.Translate(new Vector3(0, -1, 0));
            }
            else if ((timeflow >= 2) && (timeflow < 3))
            {
                gameObject.transform.Rotate(new Vector3(0, -1, 0));
            }
            else if (timeflow >= 5)
            {
                Destroy(gameObject);
            }
            animation[tname].speed = 0.2f;
            animation.Play(tname);
            timeflow += Time.deltaTime;
        }
        // Checked every frame in any state, so switching characters replaces the model even
        // mid-throw.
        if (datapipe.character != chartype)
        {
            GameObject.FindWithTag("SETCHARACTER").SendMessage("InstantModel");
            state = "idle";
            Destroy(gameObject);
        }
    }
}
