/*
 * Holds the game's shared state in static fields that the other scripts read and write each frame.
 * This covers the tree, bubble, moss and enemy maps, the shot's power and position, the split-shot
 * rows and the fifteen stage grades. Start allocates the arrays, so it must run before any script
 * indexes them. setLevel prepares one stage, and AddBubbleInset and InitCBullet manage slots in
 * bubblemap and cbp.
 */
using UnityEngine;

public class datapipe : MonoBehaviour {
	public static int[] option = {1,1,1};	 
	public static int MAP_SIZE = 5; //the width and the length of mapping (now 5 X 5)
	/// <summary>
	/// A row-major 5 by 5 grid of tree indices read by bullet's hit test, with -1 for empty cells.
	/// Row 0 is the lowest row of the tree area, because bullet's row number rises with py. Values
	/// 0 to 4 index treedamage.
	/// </summary>
	public static int[] treemap = {4,4,4,4,4, 3,3,3,3,3, 2,2,2,2,2, 2,1,1,1,2, -1,1,0,1,-1};
	public static float[] treedamage; //damage of all trees
	public const int BUBBLE_NUM = 4;
	/// <summary>
	/// Each row is x, y and a state: 0 is free, 1 is placed by AddBubbleInset, 2 is claimed by a
	/// bubble object, and 3 is read by bubble as hit.
	/// </summary>
	public static float[,] bubblemap;
	public const int MOSS_LIMIT = 5;
	public static float[] mossmap;
	public static bool bulletunable = false;
	public static int character = 0;
	public static int[,] enermymap; //map of the 2d array. it checks the block what did the enemy against.
	public const int MAX_STAGE = 15;
	public const int MAX_STRATA = 3;
	public static float bpx; public static float bpy;
	/// <summary>
	/// Each row holds x, y and state of one split shot, and -1 in all three marks a free row.
	/// </summary>
	public static float[,] cbp;
	public static float playerx; public static float playery;
	public static float powerx; public static float powery;
	private float maxx; private float maxy; //max value of powerx, powery
	public static float power; //overall strength
	public static int totalBullet;
	public static int totalEnermy;
	public static int[,] stages;
	public static int level;
	public static bool choosing;
	public static bool stop;
	public static bool[] rurudamaged;
	public static int[] incmap;
	public static bool enemyenable;
	public static bool arround;
	
	public static int nowstage = 0;
	
	
	// Use this for initialization
	void Start () {
		enermymap = new int[MAP_SIZE,MAP_SIZE];
		for (var i = 0; i < MAP_SIZE; ++i)
		{
			for(var j=0; j<MAP_SIZE; ++j) {
				enermymap[i,j] = 0;
			}
		}
		enermymap[4, 4] = -1;
		enermymap[0, 4] = -1;
		// Three rows of five stages, each starting at -1. FirstStage sets only the first stage to
		// 0, and AndroidManager copies this grid to and from the device.
		stages = new int[MAX_STRATA,MAX_STAGE/MAX_STRATA];
		for (var i = 0; i < MAX_STRATA; ++i)
		{
			for(var j=0; j<MAX_STAGE/MAX_STRATA; ++j) {
				stages[i,j] = -1;
			}
		}
		stop = true;
		treedamage = new float[5];
		bubblemap = new float[BUBBLE_NUM,3];
		mossmap = new float[MOSS_LIMIT];
		cbp = new float[3,3];
		character = 0;
		bpx = 0; bpy = 0;
		maxx = 1.5f; maxy = 2.5f;
		totalBullet = 20; totalEnermy = 0;
		bulletunable = false;
		level = 1;
		nowstage = 0;
		choosing = false;
		rurudamaged = new bool[BUBBLE_NUM];
		for(int i=0; i<BUBBLE_NUM; i++){
			rurudamaged[i] = false;
		}
		incmap = new int[BUBBLE_NUM];
		enemyenable = true;
		arround = false;
		power = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void FirstStage(){
		for (var i = 0; i < MAX_STRATA; ++i)
		{
			for(var j=0; j<MAX_STAGE/MAX_STRATA; ++j) {
				stages[i,j] = -1;
			}
		}
		stages[0,0] = 0;
	}
	
	public static void setLevel(int ilevel){
		level = ilevel;
		
		for(int i=0; i<BUBBLE_NUM; i++){
			rurudamaged[i] = false;
		}
		
		//die bytrees
		if(0<level && level<2){ //very easy!
			totalEnermy = 3;
		} else if(level>=2 && level<4){ //easy!
			totalEnermy = 5;
		} else if(level>=4){ //normal!
			totalEnermy = 7;
		}
		
		if(nowstage == 0){ //level of damages!	
			// Each of the five trees starts at 200 plus 50 per level, so level 3 gives 350.
			for(int i=0; i<MAP_SIZE; i++){
				treedamage[i] = 200;
				for(int j=0; j<level; j++){ //repeat until level
					treedamage[i] += 50;
				}
			}
		} else if (nowstage == 1){ //resetting bubble
			for(int i=0; i<BUBBLE_NUM; i++){
				for(int j=0; j<3; j++){
					bubblemap[i, j] = 0;
				}
			}
		} else if (nowstage == 2){ //resetting moss
			for(int i=0; i<MOSS_LIMIT; i++){
				mossmap[i] = 0;
			}
		}
		
		//constructing again
		enermymap = new int[MAP_SIZE,MAP_SIZE];
		for (var i = 0; i < MAP_SIZE; ++i)
		{
			for(var j=0; j<MAP_SIZE; ++j) {
				enermymap[i,j] = 0;
			}
		}
		// Marks every split-bullet row as free.
		for(int i=0; i<3; i++){
			for(int j=0; j<3; j++){
				cbp[i, j] = -1;
			}
		}
		enermymap[4, 4] = -1;
		enermymap[0, 4] = -1;
		
		enemyenable = true;
	}//settings for the level
	
	/// <summary>
	/// Claims the first free bubble row, stores the pixel position and state 1, and returns the
	/// row's index. It returns -1 when all four rows are in use.
	/// </summary>
	public static int AddBubbleInset(float xx, float yy){
		for(int i=0; i<BUBBLE_NUM; i++){
			if(bubblemap[i, 2] == 0){
				bubblemap[i, 0] = xx;
				bubblemap[i, 1] = yy;
				bubblemap[i, 2] = 1;
				return i;
			}
		}
		return -1;
	}
	
	public static void InitCBullet(){
		for(int i=0; i<3; i++){
			for(int j=0; j<3; j++){
				cbp[i, j] = -1;
			}
		}
	}
}
