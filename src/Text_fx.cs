using UnityEngine;
using UnityEngine.UI;

public class Text_fx : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys the whole effect object, not just the Text component.
    /// </summary>
    public void end()
    {
        Destroy(gameObject);
    }
}
