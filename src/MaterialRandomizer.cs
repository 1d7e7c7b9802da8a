using System.Collections.Generic;
using UnityEngine;

public class MaterialRandomizer : MonoBehaviour
{
    public Material[] Materials;
    [HideInInspector]
    public SkinnedMeshRenderer r;
    public int randomMat;
    [HideInInspector]
    public GameManager gm;
    SurvivalModeGM sm;
    CampaignManager c;
    [HideInInspector]
    public string MatName;
    public List<Material> MaterialList = new List<Material>();
    // Start is called before the first frame update
    void Start()
    {

        GameObject GameManager = GameObject.FindGameObjectWithTag("GameManager");
        gm = GameManager.GetComponent<GameManager>();
        sm = GameManager.GetComponent<SurvivalModeGM>();
        r = GetComponentInChildren<SkinnedMeshRenderer>();

        if (gm.SurvivalMode)
        {
            SelectMaterialSurvival();
        }
        else
        {
            c = GameManager.GetComponent<CampaignManager>();
            SelectMaterialCampaign();
        }
    }

    void SelectMaterialSurvival()
    {
        //if killcount is less than what triggers increased difficulty of enemies , use the default material
        if (gm.KillCount <= sm.Enemies_Level_5)
        {
            randomMat = 1;
        }
        
        //If KillCount is Bigger than what triggers increased difficulty of enemies, then start setting them to random material types
        if (gm.KillCount > sm.Enemies_Level_5)
        {
            randomMat = Random.Range(0, 6);
        }
            r.material = Materials[randomMat];
            MatName = Materials[randomMat].name;
    }

    void SelectMaterialCampaign()
    {
        // Campaign index map: ice 0, green 1, orange 2, fire 3, stone 4, tribal 5. The list order
        // follows the checks, not the indices.
        if (c.Green_Orcs)
        {
            //Add  Green Orc skin type
            MaterialList.Add(Materials[1]);
        }
        if (c.Ice_Orcs)
        {
            //Add Ice elemental enemy
            MaterialList.Add(Materials[0]);
        }
        if (c.Orange_Skin)
        {
            //Add  orange orc skin type
            MaterialList.Add(Materials[2]);
        }
        if (c.Fire_Orcs)
        {
            //Add fire orc skin type
            MaterialList.Add(Materials[3]);
        }
        if (c.Stone_Orcs)
        {
            //Add stone orc skin type
            MaterialList.Add(Materials[4]);
        }
        if (c.Tribal_Orc)
        {
            //Add tribal orc skin type
            MaterialList.Add(Materials[5]);
        }

        // At least one campaign flag must be set. With an empty list, Range returns 0 and
        // MaterialList[0] has nothing to read.
        randomMat = Random.Range(0, MaterialList.Count);
        r.material = MaterialList[randomMat];
        // The name comes from the array entry because the renderer's own copy has " (Instance)"
        // appended.
        MatName = MaterialList[randomMat].name;
        // Converts the list position back to a Materials index, as survival mode stores. With Ice
        // and Fire set, the list is [M0, M3], and picking 1 gives randomMat 3.
        randomMat = System.Array.IndexOf(Materials, MaterialList[randomMat]);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
