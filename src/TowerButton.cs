/*
 * Handles tower preview, apply, buy and exit buttons. A button holding a Tower switches to that
 * tower's preview camera and shrinks the main camera's far plane. Apply and Buy switch the visible
 * tower, while Exit and a successful Buy restore the main camera's view.
 */
using UnityEngine;
using UnityEngine.UI;
public class TowerButton : MonoBehaviour
{
    public GameObject Tower;
    public GameObject explosion;
    public TowerButton mainButton;
    public TowerButton exit;
    public GameObject MainCamera;
    public Text price;
    // Use this for initialization
    void Start()
    {
        // Passes the tower to the exit button, turns on its preview camera, shows its price and
        // sets the main camera's far plane to 0.1.
        if (Tower)
        {
            exit.Tower = Tower;
            Tower.GetComponent<StaticTower>().camera.SetActive(true);
            if (price)
            {
                price.text = Tower.GetComponent<StaticTower>().price.ToString();
            }
            MainCamera.GetComponent<Camera>().far = 0.1f;
        }
    }
    /// <summary>
    /// Shows an effect, hides every tower on the controller, shows this one and records it on
    /// mainButton.
    /// </summary>
    public void Apply()
    {
        if (Tower)
        {
            Instantiate(explosion, Tower.transform.position, explosion.transform.rotation);
            Diactivete();
            Tower.SetActive(true);
            mainButton.Tower = Tower;
        }
    }
    public void Buy()
    {
        shope shop = new shope();
        // Buys only if the balance from getMany is at least the tower's price, then deducts that
        // price.
        if (Tower && shop.getMany() >= Tower.GetComponent<StaticTower>().price)
        {
            int x = shop.getMany();
            shop.AddMany(-Tower.GetComponent<StaticTower>().price);
            Diactivete();
            // The bought tower becomes the controller's selected tower, which Exit later turns
            // back on.
            Tower.GetComponent<StaticTower>().controller.slectedTower = Tower;
            Tower.SetActive(true);
            Tower.GetComponent<StaticTower>().camera.SetActive(false);
            MainCamera.GetComponent<Camera>().far = 100;
            Tower = null;
        }
        else
        {
            // A Buy that is refused, or that has no tower, behaves like Exit.
            Exit();
        }
        
    }
    public void Exit()
    {
        Diactivete();
        MainCamera.GetComponent<Camera>().far = 100;
        // With no Tower (after a successful Buy, or a Buy with no tower) only the far plane is
        // restored.
        if (Tower)
        {
            Tower.GetComponent<StaticTower>().camera.SetActive(false);
            // The controller's selected tower is shown again, so the view returns to the tower
            // that was last bought.
            Tower.GetComponent<StaticTower>().controller.slectedTower.SetActive(true);
        }
    }
    /// <summary>
    /// Hides every tower listed on the tower's controller.
    /// </summary>
    public void Diactivete()
    {
        if (Tower)
        {
            for (int i = 0; i < Tower.GetComponent<StaticTower>().controller.towers.Length; i++)
            {
                Tower.GetComponent<StaticTower>().controller.towers[i].SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
