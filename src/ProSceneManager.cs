/*
 * Singleton wrapper that loads a scene by name through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

public class ProSceneManager : Singleton<ProSceneManager>
{
    public void Load(string name)
    {
        SceneManager.LoadScene(name);
    }
}
