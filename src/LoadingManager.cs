/*
 * Replaces the active scene with the named one through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

public class LoadingManager
{
    public void LoadNextScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
