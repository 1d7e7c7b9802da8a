/*
 * Holds the player's ammo and elemental power counts and runs the pickup HUD. Pickup messages use
 * six slots. PickupNotification claims the first free slot through ManageNotificationSports and
 * fills it with a sprite and an amount. A disableSpot coroutine frees that slot four seconds
 * later. Update hides the weapon notifications at indices 1 to 7 whenever the matching count is
 * zero or below, so notifications needs at least eight entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public int bombs;
    public int WandPower;
    public int arrows;
    public int IcePower;
    public int FirePower;
    public int PoisonPower;
    public int ThunderPower;
    public GameObject[] notifications;
    public Sprite[] sprites;
    public Text[] texts;
    public Image[] image_Spots;
    public GameObject[] gameobjectSpots;
    bool[] occupiedspots;
    int spot;
    /// <summary>
    /// One timer per notification slot, kept so that a reused slot can have its old timer stopped.
    /// </summary>
    Coroutine[] spotTimers = new Coroutine[6];
    PlayerHP p;
    GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        p = Player.GetComponent<PlayerHP>();
        occupiedspots = new bool[6];
    }
    public void PickedShield()
    {
        p.shield += 100;
    }
    public void ShowNotification(int index)
    {
        notifications[index].SetActive(true);
    }

    public void PickupNotification(int ammoType , int ammo)
    {
        // ManageNotificationSports overwrites spot with the slot it claims, so the image and text
        // below land in that slot.
        spot = 0;
        ManageNotificationSports();
        image_Spots[spot].sprite = sprites[ammoType];
        texts[spot].text = ammo.ToString();
    }
    //First we check if the spots are free, if they are then set the text and image , if not check other spots
    public void ManageNotificationSports()
    {

        if (!occupiedspots[0])
        {
            gameobjectSpots[0].SetActive(true);
            occupiedspots[0] = true;
            spot = 0;
            print("Spot 0 used");
        }
        else if (!occupiedspots[1])
        {
            gameobjectSpots[1].SetActive(true);
            occupiedspots[1] = true;
            spot = 1;
            print("Spot 1 used");
        }
        else if (!occupiedspots[2])
        {
            gameobjectSpots[2].SetActive(true);
            occupiedspots[2] = true;
            spot = 2;
            print("Spot 2 used");
        }
        else if (!occupiedspots[3])
        {
            gameobjectSpots[3].SetActive(true);
            occupiedspots[3] = true;
            spot = 3;
            print("Spot 3 used");
        }
        else if (!occupiedspots[4])
        {
            gameobjectSpots[4].SetActive(true);
            occupiedspots[4] = true;
            spot = 4;
            print("Spot 4 used");
        }else if (!occupiedspots[5])
        {
            gameobjectSpots[5].SetActive(true);
            occupiedspots[5] = true;
            spot = 5;
            print("Spot 5 used");
        }
        else
        {
            // When all six slots are busy, every flag is cleared and the method calls itself,
            // which then claims slot 0. For example, a seventh pickup within four seconds reuses
            // slot 0.
            print("No Spot available");
            occupiedspots = new bool[6];
            ManageNotificationSports();
        }
        //Something is done, now we can display it for 4 seconds and then disable it
        if (spotTimers[spot] != null) StopCoroutine(spotTimers[spot]);
        spotTimers[spot] = StartCoroutine("disableSpot");
    }
    public IEnumerator disableSpot()
    {
        //Save the current spot in case we need to disable it
        int currentspot = spot;
        yield return new WaitForSeconds(4f);
        //Disable current spot after 4 seconds
        gameobjectSpots[currentspot].SetActive(false);
        occupiedspots[currentspot] = false;
    }

    // Update is called once per frame
    void Update()
    {
        // These checks run every frame, so a notification shown while its count is zero is hidden
        // again on the next frame.
        if (arrows <= 0)
        {
            notifications[1].SetActive(false);
        }
        if (WandPower <= 0)
        {
            notifications[2].SetActive(false);
        }
        if (bombs <= 0)
        {
            notifications[3].SetActive(false);
        }
        if (PoisonPower <= 0)
        {
            notifications[4].SetActive(false);
        }
        if (ThunderPower <= 0)
        {
            notifications[5].SetActive(false);
        }
        if (IcePower <= 0)
        {
            notifications[6].SetActive(false);
        }
        if (FirePower <= 0)
        {
            notifications[7].SetActive(false);
        }
    }
}
