/*
 * Runs a timed bonus round with one enemy at a time. Update drains the timer slider each frame.
 * When Inst is set, Update spawns an enemy on a random side and raises that side's flag.
 * DestroyLeft or DestroyRight clears the flag, speeds up the drain and sets Inst for the next
 * spawn. A scheduled explosion then adds time and 10 points. When the slider reaches zero, the
 * loss is handled once.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsteterBonus : MonoBehaviour
{
    public bool Inst = true;
    public GameObject Bak1;
    public GameObject Bak2;
    public Text Score;
    public Text lostScore;
    public Text kills;
    public GameObject[] emenems;
    public GameObject exploer;
    public Slider time;
    public Animator camera;
    public UIGame ugame;
    int score;
    public float GameSpeed;

    public bool left;
    public bool right;
    public bool end;
    GameObject leftEnemy;
    GameObject rightEnemy;

    public void restart()
    {
        Application.LoadLevel(5);
    }

    // Use this for initialization
    void Start()
    {
        time.value = 1;
        // This is the drain rate per second. Each kill adds 0.01, so after 5 kills it is 0.1.
        GameSpeed = 0.05f;
    }
    public void LeftInst()
    {
        leftEnemy = Instantiate(emenems[Random.Range(0, emenems.Length)], Bak2.transform.position, new Quaternion(0, 90, 0, 90)) as GameObject;
        leftEnemy.GetComponent<Animator>().SetInteger("Idle", Random.Range(0, 5));
    }
    public void RightInst()
    {
        rightEnemy = Instantiate(emenems[Random.Range(0, emenems.Length)], Bak1.transform.position, new Quaternion(0, -90, 0, 90)) as GameObject;
        rightEnemy.GetComponent<Animator>().SetInteger("Idle", Random.Range(0, 5));
    }
    public void DestroyLeft()
    {
        // Because the flag is cleared here, a second strike before the next spawn does nothing.
        if (left)
        {
            left = false;
            Inst = true;
            GameSpeed += 0.01f;
            // The explosion and the removal of the enemy are both timed 0.2 seconds after the
            // strike.
            Invoke("ExplosionLeft", 0.2f);
            Destroy(leftEnemy, 0.2f);
        }

    }
    public void DestroyRight()
    {
        if (right)
        {
            right = false;
            Inst = true;
            GameSpeed += 0.01f;
            Invoke("ExplosionRight", 0.2f);
            Destroy(rightEnemy, 0.2f);
        }
    }


	public void ExplosionLeft ()
	{
    Instantiate(exploer, leftEnemy.transform.position, leftEnemy.transform.rotation);
        time.value += 0.3f;
        score += 10;
        camera.SetBool("boom",true);
        GetComponent<AudioSource>().Play();
    }
    public void ExplosionRight()
    {
        Instantiate(exploer, rightEnemy.transform.position, rightEnemy.transform.rotation);
        time.value += 0.3f;
        score += 10;
        camera.SetBool("boom", true);
        GetComponent<AudioSource>().Play();
    }

    public void Next()
    {
        Arcade arc = new Arcade();
        arc.LoadStory();
    }
	// Update is called once per frame
	void Update()
    {
        // end keeps the loss handling from running again on later frames. Since each kill adds 10,
        // score / 10 is the kill count, for example 70 gives 7.
        if (time.value <= 0 && !end)
        {
            ugame.Loose();
            shope sh = new shope();
            sh.AddMany(score);
            lostScore.text = score.ToString();
            kills.text = "Kills : " + (score / 10).ToString();
            end = true;
        }
        Score.text = score.ToString();
        // At the starting rate of 0.05, a slider value of 1 drains in 20 seconds if there are no
        // kill bonuses.
        time.value -= Time.deltaTime*GameSpeed;
        // Inst is cleared right after a spawn and set only by a kill, so at most one enemy is
        // spawned at a time.
        if(Inst)
        {
          int side = Random.Range(0,2);
          if(side == 0)
          {
            left = true;
            LeftInst();
          }
          else
          {
            right = true;
          RightInst();
          }
            Inst =false;
        }	
	}
}
