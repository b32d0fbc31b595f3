/*
 * Serializable record pairing a city name with a background GameObject and speed value.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[Serializable]
public class Levels
{
    public string cityName;
    public GameObject footBallMazeBackgroundImage;
    public float objectSpeed;

}
