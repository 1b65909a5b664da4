using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class BackButton : MonoBehaviour {
	private Button _button;
	// Use this for initialization
	void Awake () {
		_button = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is also the Android back key, so it repeats this button's clicks.
		if (_button != null && Input.GetKeyDown(KeyCode.Escape)) {
			_button.onClick.Invoke(); 
		}
	}
}
