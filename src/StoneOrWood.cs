using UnityEngine;

/// <summary>
/// Holds only a flag telling whether this block is wood.
/// </summary>
public class StoneOrWood : MonoBehaviour
{
    public bool wood;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
