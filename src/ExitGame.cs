using UnityEngine;

public class ExitGame : MonoBehaviour
{
    /// <summary>
    /// Closes the built game; inside the editor the call does nothing.
    /// </summary>
    public void doExitGame()//Quit game
    {
        Application.Quit();
    }
}
