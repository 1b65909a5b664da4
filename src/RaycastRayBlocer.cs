/*
 * Holds the screen rectangles registered by RayCastRectColider and answers whether a point falls
 * inside any of them. Map queries pass straight through to the DalsazaMapSistem.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaycastRayBlocer : MonoBehaviour {
    public List<Vector4> rects = new List<Vector4>();
    public DalsazaMapSistem map;
	// Use this for initialization
	
	void Start () {
	
	}
    public void ClearList()
    {
    }
    public bool IsMap()
    {
        return map.IsMap();
    }
    public Vector3 GetMapSpace()
    {
        return map.MapToWordSpace();
    }
	public bool IsBloced (Vector2 position)
    {
        ClearList();

        // Bounds are inclusive: with rect (80, 40, 120, 60), point (120, 40) is blocked and (121,
        // 40) is not. An empty list gives false.
        for (int i = 0; i < rects.Count; i++)
        {
            if (position.x >= rects[i].x)
            {
                if (position.x <= rects[i].z)
                {
                    if (position.y >= rects[i].y)
                    {
                        if (position.y <= rects[i].w)
                        {
                            return true;
                        }
                    }
                }
            }

        }
        return false;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
