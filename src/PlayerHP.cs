using UnityEngine;

public class PlayerHP : MonoBehaviour
{
    public int hp;
    public int shield;
    public int damagecounter;
    public bool alive = true;
    public bool CampaignMode;
    public GameObject HUD;
    public Rigidbody rb;
    public Animator anim;
    public GameObject GameOverUI;
    ShakeScript s;

    void Start()
    {
        s = GetComponentInChildren<ShakeScript>();
    }

    public void TakeDamage(int damage)
    {
        if (!alive)
            return;

        damagecounter += damage;
        //The shield takes the blow first, the rest comes off the hp
        int absorbed = Mathf.Min(shield, damage);
        shield -= absorbed;
        hp -= damage - absorbed;

        //In campaign the CampaignManager sees hp at 0 and runs YouLose
        if (hp <= 0 && !CampaignMode)
        {
            alive = false;
            HUD.SetActive(false);
            rb.isKinematic = true;
            anim.enabled = true;
            anim.SetBool("die", true);
            GameOverUI.SetActive(true);
        }
    }

    public void TakeDamageGolem(int damage)
    {
        TakeDamage(damage);
        s.shakeflag();
    }
}
