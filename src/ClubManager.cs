/*
 * Picks which club model to show when the object starts, by reading the MaterialRandomizer on the
 * same object. The GameManager's survival flag decides whether the choice uses the randomizer's
 * material name or its numeric index. Either way, at most one entry of clubs is left active.
 */
using UnityEngine;

public class ClubManager : MonoBehaviour
{
    private MaterialRandomizer mr;
    public GameObject[] clubs;
    private GameManager gm;
    public string ClubSkinName;



    /// <summary>
    /// The randomizer's values are read here, so they must already be set when Start runs.
    /// </summary>
    private void Start()
    {
        mr = GetComponent<MaterialRandomizer>();
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        if (gm.SurvivalMode)
        {
            SelectClub();
        }
        else
        {
            SelectClubCampaign();
        }
    }

    /// <summary>
    /// Switches clubs[0] on first, so any name not listed keeps it as the fallback. A listed name
    /// swaps it for clubs[1] to clubs[3].
    /// </summary>
    private void SelectClubCampaign()
    {
        clubs[0].SetActive(true);
        print(mr.MatName);
        ClubSkinName = mr.MatName;
        switch (mr.MatName)
        {
            case "BlueSkin":
                print("BlueSkin Club Activated");
                clubs[1].SetActive(true);
                clubs[0].SetActive(false);
                break;
            case "RedSkin":
                print("RedSkin Club Activated");
                clubs[2].SetActive(true);
                clubs[0].SetActive(false);
                break;
            case "OrangeSkin":
                print("Orange Club Activated");
                clubs[3].SetActive(true);
                clubs[0].SetActive(false);
                break;
            default:
                break;
        }
    }


    private void SelectClub()
    {
        // The index map is not in order: 0 gives clubs[1], 1 gives clubs[0], 2 gives clubs[3] and
        // 3 gives clubs[2]. Any other value leaves every club in its prior state.
        switch (mr.randomMat)
        {
            case 1:
                clubs[0].SetActive(true);
                break;

            case 0:
                clubs[1].SetActive(true);
                clubs[0].SetActive(false);
                break;
            case 3:
                clubs[2].SetActive(true);
                clubs[0].SetActive(false);
                break;
            case 2:
                clubs[3].SetActive(true);
                clubs[0].SetActive(false);
                break;
            default:
                break;
        }



    }
    void Update()
    {

    }
}
