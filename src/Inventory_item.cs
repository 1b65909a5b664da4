/*
 * One slot in the shop or player grid that turns UI events into calls on its InventoryGreed.
 * ShowPreview fills the description panel and sets nItem; Drug starts a copy of the sprite that
 * follows the mouse and sets draget; Select and UnSelect set selected; Drop calls Buy, then
 * destroys the copy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Inventory_item : MonoBehaviour {
	public int id;
	public Image invImage;
	public InventoryGreed greed;
	public bool inevent;
	private GameObject img;



	void Start(){

	}
	public void WearInvent(){

	}
	public void ShowPreview(){
		greed.description.icon.sprite = invImage.sprite;
		greed.description.name.text=greed.invent[id].nameInv;
		greed.description.desc.text = greed.invent[id].description;
		greed.description.price.text=greed.invent[id].price.ToString ();
		greed.nItem=GetComponent<Inventory_item>();
	}
	public void Drug(){
		// Slots with id 777 are empty and start no drag.
		if (id != 777) {
						if (!img) {
								img = new GameObject ();
								img.AddComponent<Image> ();
								img.GetComponent<Image> ().sprite = invImage.sprite;
				img.GetComponent<Image> ().raycastTarget = false;
				if(greed.isActiveAndEnabled)
				img.transform.parent = greed.transform.parent.parent;
				else
					img.transform.parent = transform.parent.parent.parent;
								img.transform.position = Input.mousePosition;
				greed.draget = GetComponent<Inventory_item>();
						} else {
								img.transform.position = Input.mousePosition;
						}
				}
	}
	public void Drop(){
		greed.Buy ();
		Destroy (img);
	}
	public void Select(){
		greed.selected = GetComponent<Inventory_item>();
	}
	public void UnSelect(){
		greed.selected = null;
	}
	// Update is called once per frame
	public void Update () {
		// Keeps the dragged copy under the mouse each frame until Drop destroys it.
		if (img) {
			img.transform.position=Input.mousePosition;
				}
	}
}
