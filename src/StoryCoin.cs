using UnityEngine;

/// <summary>
/// A story coin: tapped, it banks its money and goes.
/// </summary>
public class StoryCoin : MonoBehaviour
{
    public int many;

    public void DestroyCoin()
    {
        shope shop = new shope();
        shop.AddMany(many);
        Destroy(gameObject);
    }
}
