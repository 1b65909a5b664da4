/*
 * Registers this UI element's bounds as a blocking rectangle in the RaycastRayBlocer on the object
 * tagged "PLayerController". The entry is added on Awake and on enable, replaced whenever Update
 * sees the bounds change, and removed on disable or destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class RayCastRectColider : MonoBehaviour {
    /// <summary>
    /// Bounds last registered, packed as (minX, minY, maxX, maxY); they are kept so the old entry
    /// can be removed after a move.
    /// </summary>
    private Vector4 rect;
    private RaycastRayBlocer player;
	// Use this for initialization
	void Awake () {
        player = GameObject.FindWithTag("PLayerController").GetComponent<RaycastRayBlocer>();
        addCollider();
    }	
    public void addCollider()
    {
        // Treats the RectTransform position as the centre: at position (100, 50) with size 40 by
        // 20 the rect is (80, 40, 120, 60).
        float minX = gameObject.GetComponent<RectTransform>().position.x - gameObject.GetComponent<RectTransform>().rect.width / 2;
        float maxX = gameObject.GetComponent<RectTransform>().position.x + gameObject.GetComponent<RectTransform>().rect.width / 2;

        float minY = gameObject.GetComponent<RectTransform>().position.y - gameObject.GetComponent<RectTransform>().rect.height / 2;
        float maxY = gameObject.GetComponent<RectTransform>().position.y + gameObject.GetComponent<RectTransform>().rect.height / 2;
        rect = new Vector4(minX, minY, maxX, maxY);
        // Drops an equal entry already in the list first, so re-adding does not duplicate it.
        for(int i = 0; i < player.rects.Count; i++)
        {
            if(player.rects[i].Equals(rect))
            {
                player.rects.Remove(rect);
            }
        }
        player.rects.Add(rect);
    }
    public Vector4 Rect()
    {
        float minX = gameObject.GetComponent<RectTransform>().position.x - gameObject.GetComponent<RectTransform>().rect.width / 2;
        float maxX = gameObject.GetComponent<RectTransform>().position.x + gameObject.GetComponent<RectTransform>().rect.width / 2;

        float minY = gameObject.GetComponent<RectTransform>().position.y - gameObject.GetComponent<RectTransform>().rect.height / 2;
        float maxY = gameObject.GetComponent<RectTransform>().position.y + gameObject.GetComponent<RectTransform>().rect.height / 2;
        return new Vector4(minX, minY, maxX, maxY);
    }
	// Update is called once per frame
	void Update ()
    {
	    // Any change in position or size triggers a re-register with the new bounds.
	    if(!rect.Equals(Rect()))
        {
            player.rects.Remove(rect);
            addCollider();
        }
    }
    private void OnEnable()
    {
        player.rects.Remove(rect);
        addCollider();
    }
    private void OnDisable()
    {
        player.rects.Remove(rect);
    }
    private void OnDestroy()
    {
        player.rects.Remove(rect);
    }
}
