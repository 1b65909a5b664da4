/*
 * Handles the player's collisions in the flappy mode. A coin is destroyed with an effect and sound
 * and adds 15 to the score. Anything else ends the run once: it spawns the main explosion, shows
 * the score, adds it through shope and calls the lose screen 1.2 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class colider : MonoBehaviour
{
    public UIGame uigame;
    public GameObject boom;
    public GameObject boom_main;
    public int score;
    public Text scoreTxt;
    public Text losePanel;
    public FlappyBonuse f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        scoreTxt.text = score.ToString();
    }

    public void lose()
    {
        uigame.Loose();
    }

    void OnCollisionEnter(Collision col)
    {
       
        if (!col.gameObject.tag.Equals("coin"))
        {
            // f.dai marks the run as over, so later hits do nothing.
            if (f.dai) return;

            Instantiate(boom_main , transform.position, transform.rotation);
            Invoke("lose", 1.2f);
            losePanel.text = score.ToString();
            shope shop = new shope();
            shop.AddMany(score);
            f.dai = true;
        }
        else
        {
            Instantiate(boom, col.gameObject.transform.position, transform.rotation);
            Destroy(col.gameObject);
            GetComponent<AudioSource>().Play();
            score += 15;
        }
    }
}
