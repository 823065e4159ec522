using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level of the gameplay scene: its object of clocks, whether it is a boss level, the clocks
/// still in play (filled by GameController.Start) and the index of the current one.
/// </summary>
[System.Serializable]
public class Level
{
    public GameObject levelObj;
    public bool isBoss;
    public List<GameObject> clocks;
    public int currentClock;
}
