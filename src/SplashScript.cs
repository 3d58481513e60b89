/*
 * Waits animDuration seconds after SplashComplete is called, then loads the scene named Main by
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour 
{
    #region Members 

    public float animDuration;

    #endregion

    #region CALLBACK METHODS

    public void SplashComplete()
    {
        Invoke("LoadMainScene", animDuration);
    }
    #endregion

    private void LoadMainScene()
    {
        SceneManager.LoadScene("Main");
    }
}
