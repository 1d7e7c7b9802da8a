/*
 * Shows one of four weapon models at random. When the player first enters its trigger, it grants
 * the matching elemental power. Start gathers the AudioManager, GameManager, Inventory and
 * WeaponSwitch, then calls RandomPickup, which leaves only the chosen model visible. GiveItem
 * counts the pickup and plays a sound. It then adds power, shows a weapon notification and a HUD
 * slot, and equips the weapon the first time it is collected.
 */
using UnityEngine;

public class LegendaryPickup : MonoBehaviour
{
    public GameObject[] pickups; //Index 0 = Ice sword , 1 = thunder Speer, 2 = Poison axe, 3 = Fire sword
    /// <summary>
    /// Stays true until RandomPickup runs again, so staying in or re-entering the trigger can't
    /// collect twice.
    /// </summary>
    private bool itemTaken = false;
    private int randomItem;
    Inventory inv;
    public int PowerPerPickup;
    GameManager gm;
    GameObject Player;
    WeaponSwitch ws;
    AudioManager au; 
    // Start is called before the first frame update
    void Start()
    {
        GameObject GameManager = GameObject.FindGameObjectWithTag("GameManager");
        GameObject sm = GameObject.Find("SoundManager");
        au = sm.GetComponent<AudioManager>();
        gm = GameManager.GetComponent<GameManager>();
        inv = GameManager.GetComponent<Inventory>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ws = Player.GetComponentInChildren<WeaponSwitch>();
        RandomPickup();
    }

    public void disableall()
    {
        foreach(GameObject x in pickups)
        {
            x.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (!itemTaken)
            {
                itemTaken = true;
                disableall();
                GiveItem(PowerPerPickup);
            }
        }
    }

    public void RandomPickup()
    {
        disableall();
        itemTaken = false;
        //Pick random number for the item that will spawn
        randomItem = Random.Range(0, 4);

        pickups[randomItem].SetActive(true);
    }

    public void GiveItem(int power)
    {
        gm.ItemsTaken++;
        au.PlayPickupSound();

        // Each case uses three index sets: the notification (6, 5, 4, 7), the HUD sprite (5, 4, 3,
        // 6) and the weapon slot (6, 5, 4, 7). For example, case 0 adds IcePower, shows
        // notification 6 and sprite 5, and equips slot 6.
        switch (randomItem)
        {
            case 0:
                inv.IcePower += power;
                inv.ShowNotification(6);
                // The HUD amount is PowerPerPickup rather than the power argument; the two match
                // when the call comes from OnTriggerEnter.
                inv.PickupNotification(5, PowerPerPickup);
                // Only the first pickup of each weapon switches to it. Later pickups just add
                // power.
                if (!ws.IceSwordtaken)
                {
                    ws.IceSwordtaken = true;
                    ws.WeaponIndex = 6;
                    ws.ChangeWeapon(6);
                }
                break;
            case 1:
                inv.ThunderPower += power;
                inv.ShowNotification(5);
                inv.PickupNotification(4, PowerPerPickup);

                if (!ws.ThunderSpeartaken)
                {
                    ws.ThunderSpeartaken = true;
                    ws.WeaponIndex = 5;
                    ws.ChangeWeapon(5);
                }
                break;
            case 2:
                inv.PoisonPower += power;
                inv.ShowNotification(4);
                inv.PickupNotification(3, PowerPerPickup);

                if (!ws.PoisonAlberdtaken)
                {
                    ws.PoisonAlberdtaken = true;
                    ws.WeaponIndex = 4;
                    ws.ChangeWeapon(4);
                }
                break;
            case 3:
                inv.FirePower += power;
                inv.ShowNotification(7);
                inv.PickupNotification(6, PowerPerPickup);

                if (!ws.FireSwordtaken)
                {
                    ws.FireSwordtaken = true;
                    ws.WeaponIndex = 7;
                    ws.ChangeWeapon(7);
                }
                break;
            default:
                break;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
