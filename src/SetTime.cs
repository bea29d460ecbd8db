using UnityEngine;

/// <summary>
/// Overwrites the global time scale every frame, so any other script that sets Time.timeScale is
/// undone on the next frame.
/// </summary>
public class SetTime : MonoBehaviour
{
    public float timeSet;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Time.timeScale = timeSet;
    }
}
