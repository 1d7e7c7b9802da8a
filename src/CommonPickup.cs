/*
 * A trigger pickup that, on Start, shows one of its first four pickup objects chosen at random
 * and, when the player first enters it, grants the matching reward. Start caches the game
 * manager's inventory and stats, the sound manager and the player's weapon switch, which GiveItem
 * then uses. RandomPickup can be called again to re-arm the same pickup with a new random item.
 */
using UnityEngine;

public class CommonPickup : MonoBehaviour
{
    /// <summary>
    /// Guards against granting the reward twice; only RandomPickup clears it again.
    /// </summary>
    bool itemTaken = false;
    int randomItem;
    public GameObject[] pickups;

    Inventory inv;
    public int ArrowsPerPickup;
    public int BombsPerPickup;
    public int WandPowerPerPickup;

    GameManager gm;
    WeaponSwitch ws;

    GameObject Player;

    AudioManager au;

    void Start ()
    {
        GameObject go = GameObject.FindGameObjectWithTag ("GameManager");
        GameObject SoundManager = GameObject.Find("SoundManager");
        au = SoundManager.GetComponent<AudioManager>();
        gm = go.GetComponent<GameManager>();
        inv = go.GetComponent<Inventory>();

        Player = GameObject.FindGameObjectWithTag("Player");

        ws = Player.GetComponentInChildren<WeaponSwitch>();

        RandomPickup();
    }
    
	public void disableall(){
		foreach (GameObject g in pickups) {
			g.SetActive (false);
		}
	}

    void OnTriggerEnter(Collider other){
        if ((other.tag == "Player") && !itemTaken)
        {
            itemTaken = true;
			disableall ();
            GiveItem();
        }
    }

    public void RandomPickup(){
		disableall ();
        itemTaken = false;
        // The integer overload of Random.Range excludes its upper bound, so the result is 0 to 3
        // and pickups needs at least four entries.
        randomItem = Random.Range(0, 4);
        pickups[randomItem].SetActive(true);
    }

	public void GiveItem(){
		gm.ItemsTaken++;
		au.PlayPickupSound ();
		switch (randomItem) {
		case 0:
			inv.arrows = inv.arrows + ArrowsPerPickup;  //Add arrows
			inv.ShowNotification (1);
			inv.PickupNotification (0, ArrowsPerPickup);
			// The first arrow pickup also unlocks the bow and switches to weapon slot 1; later
			// arrow pickups only add ammo.
			if (!ws.Bowtaken) {
				ws.Bowtaken = true;
				ws.WeaponIndex = 1;
				ws.ChangeWeapon (1);
			}
			break;
		case 1:
			inv.bombs = inv.bombs + BombsPerPickup;
			inv.ShowNotification (3);
			inv.PickupNotification (2, BombsPerPickup);
			if (!ws.Bombstaken) {
				ws.Bombstaken = true;
				ws.WeaponIndex = 3;
				ws.ChangeWeapon (3);
			}
			break;
		case 2:
			inv.WandPower = inv.WandPower + WandPowerPerPickup;
			inv.ShowNotification (2);
			inv.PickupNotification (1, WandPowerPerPickup);
			if (!ws.Wandtaken) {
				ws.Wandtaken = true;
				ws.WeaponIndex = 2;
				ws.ChangeWeapon (2);
			}
			break;
		case 3:
			// The shield case adds no count and shows no notification here.
			inv.PickedShield ();
			break;
		default:
			break;
		}
	}


    void Update ()
    {

    }
}
