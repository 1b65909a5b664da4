using UnityEngine;
using UnityEngine.UI;

public class StaticTowerController : MonoBehaviour
{
    public GameObject[] towers;
    public GameObject slectedTower;
    public GameObject GamePanel;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Opens the panel of the tower currently standing on this spot and turns on the game panel's
    /// Mask.
    /// </summary>
    public void opne()
    {
        slectedTower.GetComponent<StaticTower>().Open();
        GamePanel.GetComponent<Mask>().enabled = true;
    }
    private void OnMouseUp()
    {
        opne();
    }
    // Update is called once per frame
    void Update()
    {

    }

}
