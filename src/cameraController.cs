/*
 * In the "Game" scene, the camera's Animator plays an intro in stages set by the "viebon" integer.
 * It moves to 1, then to 2 once the first player's Vieboni flag is set, then to 0 once the second
 * player's flag is set. After that, endAnim stops the Animator and sets s.start. skip jumps
 * straight to that end state. While s.start is true, Update follows the farther player along x and
 * fits field of view and orthographic size to that distance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class cameraController : MonoBehaviour
{
    public GameObject player, player2;
    private GameObject select;
    public GameObject GamePanel;
    public GameObject baton;
    public selected s;
    private float farDistance;
    /// <summary>
    /// vieb and vieb2 make each Update stage fire once; skipb stops delayed viebon calls after a
    /// skip.
    /// </summary>
    bool left, vieb, vieb2, skipb;
    void Start()
    {
        if (Application.loadedLevelName.Equals("Game"))
        {
            GetComponent<Animator>().enabled = true;
            Invoke("viebon_1", 0.1f);
            GamePanel.SetActive(false);
        }
    }

    public void viebon_1()
    {
        if (!skipb)
        {
            GetComponent<Animator>().SetInteger("viebon", 1);
            player.transform.GetChild(0).GetComponent<Animator>().SetInteger("udar", 34);
        }
    }

    public void viebon_2()
    {
        if (!skipb)
        {
            player2.transform.GetChild(0).GetComponent<Animator>().SetInteger("udar", 34);
            Debug.Log("viebon");
        }
    }

    public void endAnim()
    {
        GetComponent<Animator>().enabled = false;
        // Setting s.start turns on distance tracking in Update.
        s.start = true;
    }

    public void skip()
    {
        // This blocks the pending viebon_1 and viebon_2 calls; vieb and vieb2 set below keep
        // Update from re-running stages.
        skipb = true;
        GetComponent<Animator>().SetInteger("viebon", 0);
        Invoke("endAnim", 0.5f);
        vieb2 = true;
        player2.transform.GetChild(0).GetComponent<Arena_anim_end>().end();
        player.transform.GetChild(0).GetComponent<Arena_anim_end>().end();
        GamePanel.SetActive(true);
        baton.SetActive(false);
        vieb = true;
    }
    void Update()
    {
        if (player.GetComponent<Vieboni>().viebnulsia && !vieb)
        {
            GetComponent<Animator>().SetInteger("viebon", 2);
            Invoke("viebon_2", 0.1f);
            vieb = true;
        }
        if (player2.GetComponent<Vieboni>().viebnulsia && !vieb2)
        {
            GetComponent<Animator>().SetInteger("viebon", 0);
            Invoke("endAnim", 0.5f);
            vieb2 = true;
            GamePanel.SetActive(true);
            baton.SetActive(false);
        }
        if (s.start)
        {
            // select is the player whose first child is farther from the camera; on a tie it is
            // player2.
            if (Vector3.Distance(transform.position, player.transform.GetChild(0).transform.position) > Vector3.Distance(transform.position, player2.transform.GetChild(0).transform.position))
            {
                farDistance = Vector3.Distance(transform.position, player.transform.GetChild(0).transform.position);
                select = player;
            }
            else
            {
                farDistance = Vector3.Distance(transform.position, player2.transform.GetChild(0).transform.position);
                select = player2;
            }
            // The camera pans only when the two distances differ by more than 0.3 and the far one
            // exceeds 5.3.
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.GetChild(0).transform.position) - Vector3.Distance(transform.position, player2.transform.GetChild(0).transform.position)) > 0.3f && farDistance > 5.3f)
            {
                if ((select.transform.GetChild(0).position - transform.position).normalized.x > 0)
                { left = false; }

                else
                {
                    left = true;
                }
                if (!left)
                {
                    // Lerp toward a point 10 units away with t = deltaTime × 0.5 moves 5 units per
                    // second, e.g. 0.1 per frame at 50 fps.
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + 10f, transform.position.y, transform.position.z), Time.deltaTime * 0.5f);
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x - 10f, transform.position.y, transform.position.z), Time.deltaTime * 0.5f);
                }
            }
            if (GetComponent<Camera>().fieldOfView < 1000f)
            {
                // Target field of view is farDistance × 11, e.g. 66 for farDistance = 6; it changes 10
                // degrees per second.
                if (GetComponent<Camera>().fieldOfView < farDistance * 11)
                {
                    GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, GetComponent<Camera>().fieldOfView + 10000f, 0.001f * Time.deltaTime);
                }
                if (GetComponent<Camera>().fieldOfView > farDistance * 11)
                {
                    GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, GetComponent<Camera>().fieldOfView - 10000f, 0.001f * Time.deltaTime);

                }
            }
            // Each frame closes 10% of the gap to farDistance / 2, e.g. from 2 to 2.1 when
            // farDistance is 6, so the speed depends on frame rate.
            GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, farDistance / 2, 0.1f);
        }
    }
}
