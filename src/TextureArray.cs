/*
 * Holds two texture lists: textures for pants and jackets, Lables for labels.
 */
using UnityEngine;

public class TextureArray : MonoBehaviour
{
    public Texture[] textures;
    public Texture[] Lables;
}
