/*
 * Tracks hit points for a destructible object and mirrors them on an optional slider and a
 * "current / max" text. Hit subtracts damage and spawns optional hit and death effects. At zero it
 * pays a Character_Stat killer a random amount and destroys the object, and OnDestroy then shows
 * an optional panel. Start must run first so maxHp holds the starting hp.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroitObject : MonoBehaviour {

    public float hp;
    public float distanse;
    public GameObject explosion;
    public GameObject hitFx;
    public GameObject panel;
    public Slider hpBar;
    public Text hpTxt;
    float maxHp;
    public bool isGreen;
    GameObject kil;


    void Start()
    {
        if (hpBar)
        {
            hpBar.maxValue = hp;
            hpBar.value = hp;
            if (isGreen)
            {
                hpBar.fillRect.GetComponent<Image>().color = Color.green;
            }
        }


        // maxHp keeps the starting hp as the maximum for the text and the reward.
        maxHp = hp;
        if (hpTxt)
        {
            hpTxt.text = ((int)hp).ToString() + " / " + ((int)maxHp).ToString();
        }





    }
    public void Hit(float damage,GameObject killer)
    {
        // Once hp is at or below zero, later hits return here, so the reward and Destroy are
        // reached only once.
        if (hp <= 0) return;
        hp -= damage;
        kil = killer;
        if (hpTxt)
        {
            // Below 1 the text reads "1 / max" rather than truncating; for example, hp 0.4 would
            // otherwise cast to 0.
            if(hp < 1)
            {
				hpTxt.text = "1 / " + ((int)maxHp).ToString();
            }
            else
            {
                hpTxt.text = ((int)hp).ToString() + " / " + ((int)maxHp).ToString();
            }
        }

        if (hpBar)
        {
            hpBar.value = hp;
        }

        if(hitFx){
			Instantiate (hitFx, transform.position, transform.rotation);
		}
        if (hp <= 0)
        {

            if(explosion){
			Instantiate (explosion, transform.position, transform.rotation);
            }
            if (killer && killer.GetComponent<Character_Stat>())
            {
                // The reward is 8 to 10% of maxHp: with maxHp 500, Random.Range(40, 50) is
                // truncated to a value from 40 to 50.
                killer.GetComponent<Character_Stat>().AddMoney((int)Random.Range(maxHp / 10 * 0.8f, maxHp / 10));
            }
            Destroy(gameObject);
        }
    }
    private void OnDestroy()
    {
        if (panel)
        {
            // This runs whenever the object is destroyed, including when the scene unloads, not
            // only on a kill.
            panel.SetActive(true);
        }
    }

    void Update()
    {

    }


  



}
