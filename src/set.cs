/*
 * Holds a single Sprite, logo, assigned from outside this class.
 */
using UnityEngine;

public class @set : MonoBehaviour {
    public Sprite logo;
}
