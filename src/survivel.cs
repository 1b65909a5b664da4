/*
 * Runs endless survival rounds. Awake puts the hero into player1 and a random character from
 * Sel.CharP into player2, and Update watches the death flags reached through GC. Each bot death
 * raises difficulty, pays money and respawns a new random bot beside the hero. The hero's death
 * shows the results and credits the money once.
 */
using UnityEngine;
using System;


public class survivel : MonoBehaviour {
    public GameObject player1;
    public GameObject player2;
    public selected Sel;
    public GameObject boom;
    public GameObject boom2;
    public GameObject mainHero;

    public UnityEngine.UI.Text mony;
    public UnityEngine.UI.Text kils;

    public int Level=0;
    public int many = 0;
    public GameControler GC;

    private bool end=false;

    /// <summary>
    /// Awake sets this to 0, so the first kill raises it to 0.5 and each later kill adds 0.5 more.
    /// </summary>
    private float BotForse = 0.5f;
    void Awake() {
        MApplication.CurrentLevel = 1;
        BotForse = 0f;
        player1.GetComponent<Adder>().add(mainHero);
        player2.GetComponent<Adder>().add(Sel.CharP[UnityEngine.Random.Range(0, Sel.CharP.Length)]);
        // The first bot starts at 0.5 hit points.
        player2.GetComponent<Stats>().hpPoint = 0.5f;
        player2.GetComponent<Stats>().hp = 0.5f;
        player1.GetComponent<Stats>().breast = false;
        player2.GetComponent<Stats>().breast = false;
        player1.GetComponent<Stats>().lag = false;
        player2.GetComponent<Stats>().lag = false;
        player1.GetComponent<Stats>().HandScale = player1.GetComponent<Stats>().HandScale + BotForse;
        player1.GetComponent<Stats>().LagScale = player1.GetComponent<Stats>().LagScale + BotForse;
        Sel.start = true;
    }

    public void reset() {
        Application.LoadLevel(3);
    }
	void Update () {
        if (GC.Player1.GetComponent<Stats>().dai&&!end)
        {
            mony.text = many.ToString();
            kils.text = "kils : " + Level.ToString();
            shope sh = new shope();
            sh.AddMany(many);
            // end limits this block to one pass, so the money is credited only once.
            end = true;
        }

        if (GC.Player2.GetComponent<Stats>().dai) {

            BotForse += 0.5f;
            Level++;
            // Kills 1, 2 and 3 pay 50, 100 and 150, for totals of 50, 150 and 300.
            many += 50*Level;
            player1.GetComponent<Stats>().hp = player1.GetComponent<Stats>().hp+0.1f;
            GameObject explosion = Instantiate(boom, player2.GetComponent<Adder>().cloneChar.transform.position, player2.GetComponent<Adder>().cloneChar.transform.rotation) as GameObject;
            Destroy(explosion, 1.5f);
            
            // Bot health adds the new BotForse: 0.5 becomes 1.0 after the first kill, 2.0 after
            // the second and 3.5 after the third.
            player2.GetComponent<Stats>().hpPoint = player2.GetComponent<Stats>().hpPoint + BotForse;
            player2.GetComponent<Stats>().hp = player2.GetComponent<Stats>().hpPoint;
            
            player1.GetComponent<Stats>().breast = false;
            
            player2.GetComponent<Stats>().breast = false;
            player1.GetComponent<Stats>().lag = false;
            player2.GetComponent<Stats>().lag = false;
            player1.GetComponent<Stats>().HandScale = player1.GetComponent<Stats>().HandScale + BotForse;
            player1.GetComponent<Stats>().LagScale = player1.GetComponent<Stats>().LagScale+BotForse;
            // Clearing dai makes this branch run once per kill; the old clone, the first child, is
            // destroyed before a new random bot is added.
            player2.GetComponent<Stats>().dai = false;
            Destroy(player2.transform.GetChild(0).gameObject);
            player2.GetComponent<Adder>().add(Sel.CharP[UnityEngine.Random.Range(0, Sel.CharP.Length)]);
            // Random.Range with int bounds excludes the maximum, so side is 0 or 1: spawn 2 units
            // left or right of the hero.
            int side = UnityEngine.Random.Range(0,2);
            switch (side)
            {
                case 0:
                    player2.GetComponent<Adder>().cloneChar.transform.position = new Vector3(player1.transform.GetChild(0).position.x - 2, player1.transform.GetChild(0).position.y, player1.transform.GetChild(0).position.z);
                    break;
                case 1:
                    player2.GetComponent<Adder>().cloneChar.transform.position = new Vector3(player1.transform.GetChild(0).position.x + 2, player1.transform.GetChild(0).position.y, player1.transform.GetChild(0).position.z);
                    break;
            }
            
            Instantiate(boom2, player2.GetComponent<Adder>().cloneChar.transform.position, Quaternion.EulerRotation(-Vector3.left));
        }
	}
}
