/*
 * Drives the player in the bonus round. Each strike sets the hit animation, costs timer when that
 * side has no enemy, and asks the InsteterBonus on Game to destroy that side's enemy. end resets
 * the pose.
 */
using UnityEngine;

public class Anim_bonuse : MonoBehaviour
{
    Animator Anim;
    public GameObject Game;
    public GameObject mised;
    Vector3 startPosition;
	void Start () {
        startPosition = transform.position;
        Anim = GetComponent<Animator>();
        transform.rotation = new Quaternion(0,180,0,0);
	}

    public void UdarLeft()
    {
        Anim.SetBool("hit", true);
        // left is true only while InsteterBonus has an enemy on that side, so striking an empty
        // side takes 0.4 off the timer and shows mised.
        if(!Game.GetComponent<InsteterBonus>().left)
        {
            Game.GetComponent<InsteterBonus>().time.value -= 0.4f;
            mised.SetActive(true);
        }
        transform.rotation = new Quaternion(0, -90, 0, 90);
       
        Game.GetComponent<InsteterBonus>().DestroyLeft();
    }

    public void UdarRight()
    {
        Anim.SetBool("hit", true);
        if (!Game.GetComponent<InsteterBonus>().right)
        {
            Game.GetComponent<InsteterBonus>().time.value -= 0.4f;
            mised.SetActive(true);
        }
        transform.rotation = new Quaternion(0, 90, 0, 90);
       
        Game.GetComponent<InsteterBonus>().DestroyRight();
    }

    public void end()
    {
        Anim.SetBool("hit", false);

        transform.rotation = new Quaternion(0, 180, 0, 0);
    }
	
	void Update () {
        // Pins the object to its start position every frame, so the animation cannot move it.
        transform.position = startPosition; 
	}
}
