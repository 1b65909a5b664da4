/*
 * Shared string names for the move, stop and attack states.
 */
using UnityEngine;

public class CharStates : MonoBehaviour {

    public static string move = "move";
    public static string stop = "stop";
    public static string attack = "attack";
	}
