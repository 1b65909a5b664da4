/*
 * Animation-event hooks that switch the Animator's vudare flag; end also sets udar to 1 when it
 * clears the flag.
 */
using UnityEngine;

public class Arena_anim_end : MonoBehaviour {


    public void end()
    {

        GetComponent<Animator>().SetBool("vudare", false);
        GetComponent<Animator>().SetInteger("udar", 1);

    }

    public void idle()
    {
        GetComponent<Animator>().SetBool("vudare", false);
    }

    public void vudare()
    {
        GetComponent<Animator>().SetBool("vudare", true);

    }
	}
