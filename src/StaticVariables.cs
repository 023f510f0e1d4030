/*
 * Holds game-wide state in static fields that any script can read or write and that keep their
 * values across scene loads: score, health, timer, pause, sound and per-level flags. resetValues
 * puts the per-round part of that state back to its starting values.
 */
using UnityEngine;

public class StaticVariables {

	public static bool isHorseMoving = false;
	public static int mScore = 0;
	public static bool TigerAttack = false;
	public static bool isDeathAppear = false;
	public static bool CrocodileHealth = false;
	public static bool game_Pause = false;
	public static bool isTouchPressed = false;
	public static bool isJumpButton = false;
	public static int hurdlecrossed = 0;
	public static bool hurdleTouched=false;
	public static int score;
	public static bool isGameOver;
	public static int currentLevel;
	public static float xpos,ypos,zpos;
    /*default values*/
	public static bool soundsEnabled = true;
    /// <summary>
    /// Health starts at 100, and resetValues sets it back to 100.
    /// </summary>
    public static float  mHealth = 100;
    public static int gameMode = 2;
    /// <summary>
    /// The timer starts at 60, and resetValues sets it back to 60.
    /// </summary>
    public static float timeFloat = 60;
    public static int TigerID = 1;
    public static bool iseffects = true;
    public static bool isSound= true;
    public static bool issetting= true;
    public static int HorseSelect = 0;
    public static int NoofAnimalsDied = 0;
    public static bool isAttackAppear = false;
    
	void Start () {
		isGameOver = false;
	}

    /// <summary>
    /// Clears the crocodile, tiger, death and pause flags and restores the timer, health and death
    /// count. Score, level, hurdle and horse fields keep their current values.
    /// </summary>
    public static void resetValues()
    {
        CrocodileHealth = false;
        isDeathAppear=false; 
        
        timeFloat =60;
        NoofAnimalsDied = 0;
        
        mHealth = 100;
        TigerAttack = false;
       
        NoofAnimalsDied = 0;
        game_Pause = false;
    }
}
