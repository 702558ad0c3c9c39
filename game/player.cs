/*
 * Animates the 2D player sprite for the selected character and fires the shot. Idle frames advance
 * every 0.5 s while neither throwing nor ready; Ready shows the first throw frame and pauses the
 * idle loop, ThrowJelly starts the throw frames at 0.1 s each, and Idle clears readiness. Partway
 * through the throw it plays the shot sound, spends a bullet, sets shared bullet flags, spawns the
 * bullet and clears datapipe.rurudamaged, and after the last frame it sends LoadedFalse to the
 * GAME object and returns to idle.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    public GUITexture playerObj;
    public Texture[] mthrowTex;
    public Texture[] rthrowTex;
    public Texture[] cthrowTex;
    public Texture[] pthrowTex;
    public Texture[] midleTex;
    public Texture[] ridleTex;
    public Texture[] cidleTex;
    public Texture[] pidleTex;
    public AudioClip shotsound;
    /// <summary>
    /// Frames per idle cycle; each idle array needs at least this many.
    /// </summary>
    public int idletexnum; //the number of idle texture
    /// <summary>
    /// Sound and bullet are timed from the end of the throw, so with fewer than 5 frames neither
    /// fires.
    /// </summary>
    public int throwtexnum; //the number of throw texture
    public GameObject bullet;
    private float thtimeflow; //throw time flow
    private float idtimeflow; //idle time flow
    private int thindex; //throw texture index number
    private int idindex; //idle texture index number
    private bool throwing; //player throw jelly if this variable is true
    private bool ready; //player can throw jelly if this variable is true
// Use this for initialization
    void Start()
    {
        throwing = false;
        ready = false;
        thtimeflow = 0;
        idtimeflow = 0;
        thindex = 0;
        idindex = 0;
        if (datapipe.character == 0)
        {
            playerObj.texture = midleTex[0];
        }
        else if (datapipe.character == 1)
        {
            playerObj.texture = ridleTex[0];
        }
        else if (datapipe.character == 2)
        {
            playerObj.texture = cidleTex[0];
        }
        else if (datapipe.character == 3)
        {
            playerObj.texture = pidleTex[0];
        }
    }

// Update is called once per frame
    void Update()
    {
        if (throwing) //throw texture working
        {
            // Resetting idindex makes the idle loop restart from its first frame after the throw.
            idindex = 0;
            if (thtimeflow > 0.1f)
            {
                // Once every frame has had its 0.1 s, the throw ends, readiness clears and the
                // GAME object is told LoadedFalse.
                if (thindex >= throwtexnum)
                {
                    thindex = 0;
                    throwing = false;
                    ready = false;
                    GameObject.FindWithTag("GAME").SendMessage("LoadedFalse");
                }
                else
                {
                    // With throwtexnum 10 the sound plays as frame index 5 is shown and the bullet
                    // spawns one tick later with frame index 6.
                    if ((thindex == throwtexnum - 5) && (datapipe.option[1] == 1))
                    {
                        audio.PlayOneShot(shotsound);
                    }
                    if (thindex == throwtexnum - 4)
                    {
                        // The shot is shared through datapipe: the count drops, bulletunable marks
                        // it live for hit checks such as the moss test, and every entry of
                        // rurudamaged is cleared for the new shot.
                        datapipe.totalBullet -= 1;
                        datapipe.bulletunable = true;
                        datapipe.arround = true;
                        Instantiate(bullet); //make bullet come out

                        for (int i = 0; i < datapipe.BUBBLE_NUM; i++)
                        {
                            datapipe.rurudamaged[i] = false;
                        }
                    }
                    if (datapipe.character == 0)
                    {
                        playerObj.texture = mthrowTex[thindex++];
                    }
                    else if (datapipe.character == 1)
                    {
                        playerObj.texture = rthrowTex[thindex++];
                    }
                    else if (datapipe.character == 2)
                    {
                        playerObj.texture = cthrowTex[thindex++];
                    }
                    else if (datapipe.character == 3)
                    {
                        playerObj.texture = pthrowTex[thindex++];
                    }
                }
                thtimeflow = 0;

            }
        }

        // While ready this loop is paused, so the first throw frame set by Ready stays until
        // ThrowJelly or Idle.
        if (!throwing && !ready && idtimeflow > 0.5f) //idle texture working
        {
            if (idindex >= idletexnum) //Repeat idle texture
            {
                idindex = 0;
            }

            if (datapipe.character == 0)
            {
                playerObj.texture = midleTex[idindex++];
            }
            else if (datapipe.character == 1)
            {
                playerObj.texture = ridleTex[idindex++];
            }
            else if (datapipe.character == 2)
            {
                playerObj.texture = cidleTex[idindex++];
            }
            else if (datapipe.character == 3)
            {
                playerObj.texture = pidleTex[idindex++];
            }
            idtimeflow = 0;
        }

        // Both timers run every frame; ThrowJelly resets thtimeflow so the first throw frame
        // appears after 0.1 s.
        thtimeflow += Time.deltaTime;
        idtimeflow += Time.deltaTime;
    }

//Player is ready to throw jelly
    void Ready()
    {
        if (datapipe.character == 0)
        {
            playerObj.texture = mthrowTex[0];
        }
        else if (datapipe.character == 1)
        {
            playerObj.texture = rthrowTex[0];
        }
        else if (datapipe.character==2)
        {
            playerObj.texture = cthrowTex[0];
        }
        else if (datapipe.character == 3)
        {
            playerObj.texture = pthrowTex[0];
        }

        ready = true;
    }

    void ThrowJelly()
    {
        throwing = true;
        thtimeflow = 0;
    }

    /// <summary>
    /// Lets the idle loop resume; its timer kept running while ready, so the next idle frame can
    /// show at once.
    /// </summary>
    void Idle()
    {
        ready = false;
    }
}
