using UnityEngine;
using UnityEngine.UI;

public class MouseHover : MonoBehaviour
{
    
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        text.color = Color.white;
    }

    /// <summary>
    /// Mouse enter and exit fire only if this object has a collider. The text turns red while
    /// hovered.
    /// </summary>
    private void OnMouseEnter()
    {
       text.color = Color.red;
    }

    private void OnMouseExit()
    {
        text.color = Color.white;
    }
}
