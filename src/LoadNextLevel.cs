/*
 * Loads the gameplay scene for the mode picked in the menu as soon as this object starts. Forest
 * gets the forest scene and any other mode gets the desert scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadNextLevel : MonoBehaviour {
    public LoadNextLevel()
    {

    }

	void Start () {
		LoadGame();
	}
	
	void Update () 
    {
	}
    public void LoadGame()
    {
        if (MenuUIManager.selectedMode == ModeSelection.Forest)
        {
            Application.LoadLevel("GamePlayForest");
        }
        else
        {
            Application.LoadLevel("GamePlayDesert");
        }
    }

}
