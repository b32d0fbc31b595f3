using UnityEngine;
using System;
/// <summary>
/// One city's row of the Tiny goalie game, edited in the Inspector.
/// </summary>
[Serializable]
public class LevelItem
{
    // 1 for the easiest city; adds time and sets the balls' pace.
    public int Difficulty;

}
