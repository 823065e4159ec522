/*
 * Holds state that must outlast scene loads (level index, daily-challenge flag, win counter,
 * volumes, level count) in one lazily created plain object.
 */
using UnityEngine;

public class GameManager 
{
    private static GameManager instance;
    public int currentLevel;
    public bool isDailyChallenge;
    public bool isFisrtTime;
    public int successCounter;
    public float musicVolume = 1;
    public float SFXVolume = 1;
    public int totalLevels = 80;

    private GameManager() { }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            { 
                instance = new GameManager();
            }
            return instance;
        }
    }
}
