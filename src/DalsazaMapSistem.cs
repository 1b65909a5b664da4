/*
 * A minimap component: one second after Start it switches its map camera off, tests whether the
 * mouse is over the map image, and turns the mouse position on that image into a world point.
 * ShowPlace starts a countdown and creates a cursor object. Once the countdown ends, Update runs
 * every frame: it gives the cursor to CameraMover as its map target and moves the cursor to
 * whatever a downward ray hits. EndShow stops this and destroys the cursor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class DalsazaMapSistem : MonoBehaviour {

	public Camera camera;
	public CameraMover Cm;
	public GameObject photo;
	public RawImage map;
    GameObject cursor;
    float timer;
    bool show;
    public int width;
    public int height;
	void Start () {
        StartCoroutine(Photo());
	}
    IEnumerator Photo()
    {
        yield return new WaitForSeconds(1.0f);
        camera.gameObject.SetActive(false);
    }
	public bool IsMap()
    {
        // The RectTransform position is used as the lower-left corner. The strict comparisons
        // leave the exact edges outside the map.
        float Minx = map.GetComponent<RectTransform>().position.x;
        float Maxx = map.GetComponent<RectTransform>().position.x + map.GetComponent<RectTransform>().rect.width;
        float Miny = map.GetComponent<RectTransform>().position.y;
        float Maxy = map.GetComponent<RectTransform>().position.y + map.GetComponent<RectTransform>().rect.height;
        if (Input.mousePosition.x > Minx)
        {
            if (Input.mousePosition.x < Maxx)
            {
                if (Input.mousePosition.y > Miny)
                {
                    if (Input.mousePosition.y < Maxy)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public Vector3 MapToWordSpace()
    {
        float Minx = map.GetComponent<RectTransform>().position.x;
        float Maxx = map.GetComponent<RectTransform>().position.x + map.GetComponent<RectTransform>().rect.width;
        float Miny = map.GetComponent<RectTransform>().position.y;
        float Maxy = map.GetComponent<RectTransform>().position.y + map.GetComponent<RectTransform>().rect.height;
        // Example: the map spans 0..200 on both axes, the mouse is at (150,100) and
        // orthographicSize is 100. The offsets from the centre give (0,150,-50), which is scaled
        // by 1 and then shifted by this object's x and z. Screen y becomes world x and screen x
        // becomes negative world z.
        return new Vector3((Input.mousePosition.y-Maxy/2-Miny/2),150f,(-Input.mousePosition.x+Maxx/2+Minx/2)) * camera.orthographicSize / 100 + new Vector3(transform.position.x, 0, transform.position.z);
    } 
    public void ShowPlace(float time)
    {
        timer = time;
        show = true;
        cursor = new GameObject();
    }
    public void EndShow()
    {
        show = false;
        Destroy(cursor);
    }
    void Update()
    {
        if (show)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                Cm.mapTarget = cursor;
                RaycastHit hit;
                Ray ray = new Ray(MapToWordSpace(), -Vector3.up);
                // If the ray hits nothing, the cursor keeps its last position.
                if (Physics.Raycast(ray, out hit))
                {
                    cursor.transform.position = hit.point;
                }
            }
        }
    }
}
