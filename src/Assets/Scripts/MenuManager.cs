/*
 * Starts play by logging a message and loading the scene named cutscene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
    public void StartGame() {
        print("game started");
        SceneManager.LoadScene("cutscene");
    }
}
