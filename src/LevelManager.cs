using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject[] levelsForestMode;
	public GameObject[] levelsDesertMode;
	// Use this for initialization
	void Start () {
		if(MenuUIManager.selectedMode==ModeSelection.Forest)
		{
			// Level is 1-based, so each mode array needs at least level entries.
			levelsForestMode[Constants.level-1].SetActive(true);
		}else
		{
			levelsDesertMode[Constants.level-1].SetActive(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
