using UnityEngine;

/// <summary>
/// The angry fan game's shared items: the sling's boundary, the score popup, the sounds and the
/// health tables, one entry per city (index = city ID - 1).
/// </summary>
public class ItemsScript : MonoBehaviour
{
    public static ItemsScript instance;

    // Switched off while a ball flies, back on when the shot ends.
    public GameObject boundary;
    // A world canvas with a Text for "+N" over a hit.
    public GameObject scoreParticle;

    // Harder cities have tougher pieces.
    public float[] targetsHealth = { 60, 70, 80, 90, 100, 110, 120, 130 };
    public float[] conesHealth = { 20, 25, 30, 35, 40, 45, 50, 55 };
    public float[] PlanksHealth = { 40, 50, 60, 70, 80, 90, 100, 110 };

    public AudioClip ballHittingPlayer;
    public AudioClip ballHittingCone;

    void Awake()
    {
        instance = this;
    }
}
