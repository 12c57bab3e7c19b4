/*
 * At scene start, shows the soldier model at the index stored by the selection screen and gives
 * the animator the avatar at that same index. Index 1 or 2 swaps the soldier mesh's materials for
 * that uniform set, while index 0 keeps the mesh's own materials.
 */
using UnityEngine;

public class PlayerSelected : MonoBehaviour
{
    public Animator tpsAnimator;

    public Avatar[] selectedPlayerAvatars;

    [Header("Soldier")]

    public GameObject[] soldiers;

    public SkinnedMeshRenderer soldierMesh;

    [Header("Soldier2 uniform materials")]

    public Material[] soldier2Materials;

    [Header("Soldier3 uniform materials")]

    public Material[] soldier3Materials;


    void Start()
    {
        soldiers[Constants.selectedSoldier].SetActive(true);

        tpsAnimator.avatar = selectedPlayerAvatars[Constants.selectedSoldier];


        if (Constants.selectedSoldier == 1)
        {
            Debug.Log("selected soldier " + Constants.selectedSoldier);
            soldierMesh.materials = soldier2Materials;
        }
        if (Constants.selectedSoldier == 2)
        {
            soldierMesh.materials = soldier3Materials;
        }



    }

    void Update()
    {
    }
}
