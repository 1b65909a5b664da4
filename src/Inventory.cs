/*
 * Plain public data for one shop item: stats, sprite, name, description and price, read by the
 * shop grid.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {
	public float type;
	public int ID;
	public Sprite image;
	public float hp;
	public float damage;
	public float moveSpeed;
	public float attacSpped;
	public float regen;
	public float speed;
	public string nameInv;
	public string description;
	public int price;
}
