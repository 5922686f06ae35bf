using UnityEngine;

/// <summary>
/// Tells whether a touch that begins in this frame falls on the object of a given name.
/// </summary>
public class Toucher : MonoBehaviour
{
    //Object Instance//
    private static Toucher _instance;
    //Object Instance//

    /// <summary>
    /// Finds the scene object on first use and caches it. Returns null if none exists.
    /// </summary>
    public static Toucher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Toucher>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// True only in the frame a press begins, and only when the point under it is on the
    /// collider of the object called name.
    /// </summary>
    public bool CheckTouchObject(string name)
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return false;
        }

        Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        return hit != null && hit.gameObject.name == name;
    }
}
