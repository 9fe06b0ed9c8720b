/*
 * Loads the scene named by levelName whenever loadLevel is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadLevel : MonoBehaviour {
    public string levelName;

    public void loadLevel()
    {
        SceneManager.LoadScene(levelName);
    }
}
