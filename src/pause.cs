using UnityEngine;

/// <summary>
/// The game's pause state. istru is true while time is stopped; setting it false sets time
/// running again. plyr is the object tagged "Player".
/// </summary>
public class pause : MonoBehaviour
{
    public static bool istru
    {
        get { return Time.timeScale == 0f; }
        set { Time.timeScale = value ? 0f : 1f; }
    }

    public static GameObject plyr
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }
}
