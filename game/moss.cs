/*
 * Places one moss on a random free cell of the shared enemy grid, turns that cell into a screen
 * rectangle and claims a free slot in datapipe.mossmap that holds its hit points, starting at 3.
 * Each frame it shows or hides with datapipe.enemyenable and tests the main bullet and, for
 * character 2, three extra projectiles against its rectangle. Its texture follows the remaining
 * hit points, and at zero it frees its cell and slot and destroys itself.
 */
using UnityEngine;

public class moss : MonoBehaviour
{
    public AudioClip hit;

    public GUITexture obj;
    public Texture[] mosstex;
    private float sw = Screen.width;
    private float sh = Screen.height;
    private int randomX;
    private int randomY;
    private int texindex; //Tesxture Index
    /// <summary>
    /// Stays 0 if none of the four slots was free.
    /// </summary>
    private int mossnumber; //Moss Number (datapipe.mossmap[])
    private bool gettingpixel;
    /// <summary>
    /// Set by a hit and cleared at the end of any frame where datapipe.bulletunable is true, so one
    /// shot counts once.
    /// </summary>
    private bool hitted;
    private float px, py; //Pixel

// Use this for initialization
    void Start()
    {
        texindex = 2;
        hitted = false;

        randomX = Random.Range(0, datapipe.MAP_SIZE);
        randomY = Random.Range(0, datapipe.MAP_SIZE);

//There is no enemy or player, and pixel is not the middle,
//Put the moss into the random pixel
        //enemymap( 0 : None, 1 : Foward, 2 : Right, 3 : Backward, 4 : Left, 5 : Moss)
        while ((datapipe.enermymap[randomX, randomY] != 0) || ((randomX == 4) || (randomY == 4)))
        {
            randomX = Random.Range(0, datapipe.MAP_SIZE);
            randomY = Random.Range(0, datapipe.MAP_SIZE);
        }
        // 5 marks the cell as moss so later placements skip it; it is reset to 0 when the moss is
        // destroyed.
        datapipe.enermymap[randomX, randomY] = 5;

        // Columns start at 60% of width, 7.5% apart, rows at 38% of height, 10.5% apart; cell (2,
        // 3) on a 1000x600 screen gives px = 750 and py = 600 * 69.5 / 100 = 417.
        px = sw * (60 + randomX * 7.5f) / 100;
        py = sh * (38 + randomY * 10.5f) / 100;
//There are 4 moss in each stage
        for (int i = 0; i < 4 && !gettingpixel; i++)
        {
            if (datapipe.mossmap[i] == 0)
            {
                obj.pixelInset = new Rect(px, py, sw * 9 / 100, sh * 13 / 100);
                datapipe.mossmap[i] = 3;
                mossnumber = i;
                gettingpixel = true;
            }
        }
    }

// Update is called once per frame
    void Update()
    {
        if (datapipe.enemyenable)
        {
            obj.active = true;
        }
        else
        {
            obj.active = false;
        }
        //If bullet crashed moss, decrease its hp
        if ((px <= datapipe.bpx) && ((px + sw * 9 / 100) > datapipe.bpx) &&
            (py <= datapipe.bpy) && ((py + sh * 13 / 100) > datapipe.bpy) && !hitted && datapipe.bulletunable)
        {
            // Clearing bulletunable consumes the shot, so any moss checked later in the same frame
            // ignores it.
            datapipe.bulletunable = false;
            datapipe.mossmap[mossnumber] -= 1;
            if (datapipe.option[1] == 1)
            {
                audio.PlayOneShot(hit);
            }
            hitted = true;
        }

        // Character 2 has three extra projectiles in datapipe.cbp as x, y, state; state 2 marks
        // one already used, which is skipped.
        for (int i = 0; i < 3 && datapipe.character == 2; i++)
        {
            if (obj.guiTexture.pixelInset.x <= datapipe.cbp[i, 0])
            {
                if ((obj.guiTexture.pixelInset.x + sw * 8 / 100) > datapipe.cbp[i, 0])
                {
                    if (obj.guiTexture.pixelInset.y <= datapipe.cbp[i, 1])
                    {
                        if ((obj.guiTexture.pixelInset.y + sh * 10 / 100) > datapipe.cbp[i, 1])
                        {
                            if (!hitted && datapipe.cbp[i, 2] == 0)
                            {
                                datapipe.cbp[i, 2] = 2;
                                datapipe.mossmap[mossnumber] -= 1;
                                if (datapipe.option[1] == 1)
                                {
                                    audio.PlayOneShot(hit);
                                }
                                hitted = true;
                            }
                        }
                    }
                }
            }
        }

        // Slot i owns three textures in mosstex: index 3i+2 at 3 hit points, 3i+1 at 2 and 3i at
        // 1; slot 1 at 2 hit points shows mosstex[4].
        if (datapipe.mossmap[mossnumber] == 3)
        {
            obj.texture = mosstex[mossnumber * 3 + 2];
        }
        else if (datapipe.mossmap[mossnumber] == 2)
        {
            obj.texture = mosstex[mossnumber * 3 + 1];
        }
        else if (datapipe.mossmap[mossnumber] == 1)
        {
            obj.texture = mosstex[mossnumber * 3];
        }
        else if (datapipe.mossmap[mossnumber] == 0)
        {
            audio.Stop();
            datapipe.enermymap[randomX, randomY] = 0;
            datapipe.mossmap[mossnumber] = 0;
            Destroy(gameObject);
        }

        if (datapipe.bulletunable)
        {
            hitted = false;
        }
    }
}
