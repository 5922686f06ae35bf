using UnityEngine;

/// <summary>
/// Small helpers that the game reaches through one scene object.
/// </summary>
public class MyPocket : MonoBehaviour
{
    //Object Instance//
    private static MyPocket _instance;
    //Object Instance//

    /// <summary>
    /// Finds the scene object on first use and caches it. Returns null if none exists.
    /// </summary>
    public static MyPocket Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MyPocket>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// A random float from min to max, so the heart can land anywhere inside its bounce limits.
    /// </summary>
    public float MyRandom(float min, float max)
    {
        return Random.Range(min, max);
    }
}
