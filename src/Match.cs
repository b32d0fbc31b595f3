using UnityEngine;
using System;
/// <summary>
/// One city's free kick pattern: the ball's spot, the number of defenders and a speed.
/// </summary>
[Serializable]
public class Match
{
    // The ball's z; more negative is farther from the goal.
    public float distance;
    public int defenders;
    public float speed;

}
