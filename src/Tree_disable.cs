/*
 * Hides a tree's renderer while a "dis"-tagged collider is inside its trigger, and halves the
 * capsule collider's radius at start. Trees without a Renderer turn off their capsule collider and
 * this script instead.
 */
using UnityEngine;

public class Tree_disable : MonoBehaviour
{
    Renderer renderer;
    void Start()
    {
        if (GetComponent<Renderer>())
        {
            renderer = GetComponent<Renderer>();
            GetComponent<CapsuleCollider>().radius *= 0.5f;
        }
        else
        {
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<Tree_disable>().enabled = false;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("dis"))
        {
            renderer.enabled = false;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag.Equals("dis"))
        {
            renderer.enabled = true;
        }
    }
}
