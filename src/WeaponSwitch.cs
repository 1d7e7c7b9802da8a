using UnityEngine;

public class WeaponSwitch : MonoBehaviour
{
    public GameObject[] Weapons;     //0 sword, 1 bow, 2 fire staff, 3 bombs, 4 poison halberd, 5 thunder spear, 6 ice sword, 7 fire sword
    public GameObject[] WeaponIcons; //The HUD icons, by the same index
    public int WeaponIndex;
    public bool Bowtaken;
    public bool Wandtaken;
    public bool Bombstaken;
    public bool PoisonAlberdtaken;
    public bool ThunderSpeartaken;
    public bool IceSwordtaken;
    public bool FireSwordtaken;

    public void ChangeWeapon(int index)
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(i == index);
        }
        UpdateHUD();
    }

    public void UpdateHUD()
    {
        for (int i = 0; i < WeaponIcons.Length; i++)
        {
            WeaponIcons[i].SetActive(i == WeaponIndex);
        }
    }

    void Update()
    {
        //The number keys 1 to 8 pick the sword or a weapon that has been taken
        bool[] taken = { true, Bowtaken, Wandtaken, Bombstaken, PoisonAlberdtaken, ThunderSpeartaken, IceSwordtaken, FireSwordtaken };
        for (int i = 0; i < taken.Length; i++)
        {
            if (taken[i] && Input.GetKeyDown(KeyCode.Alpha1 + i))
            {
                WeaponIndex = i;
                ChangeWeapon(i);
            }
        }
    }
}
