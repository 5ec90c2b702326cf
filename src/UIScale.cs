/*
 * Sizes fonts and control parts in four GUI skins from the screen width once, in Awake, so text
 * and sliders keep the same share of any display.
 */
using UnityEngine;

public class UIScale : MonoBehaviour {
	public GUISkin mainMenuSkin;
	public GUISkin paraSkin;
	public GUISkin dimenSkin;
	public GUISkin popMsgSkin;
	/// <summary>
	/// Integer division: a 960-pixel-wide screen gives 60, while main menu buttons get 960 / 12 =
	/// 80 and the dimension skin 960 / 20 = 48.
	/// </summary>
	int scale;
	// Use this for initialization
	void Awake () {
		this.scale = Screen.width / 16;
		this.mainMenuSkin.button.fontSize = Screen.width / 12;


		this.paraSkin.button.fontSize = this.scale;
		this.paraSkin.label.fontSize = this.scale;
		this.paraSkin.textField.fontSize = this.scale;
		this.paraSkin.window.fontSize = this.scale;
		this.paraSkin.horizontalSlider.fixedHeight = this.scale;
		this.paraSkin.horizontalSliderThumb.fixedHeight = this.scale;
		this.paraSkin.horizontalSliderThumb.fixedWidth = this.scale;
		this.paraSkin.horizontalScrollbar.fixedHeight = this.scale;
		this.paraSkin.horizontalScrollbarThumb.fixedHeight = this.scale;
		this.paraSkin.verticalScrollbar.fixedWidth = this.scale;
		this.paraSkin.verticalScrollbarThumb.fixedWidth = this.scale;

		this.dimenSkin.window.fontSize = Screen.width / 20;
		this.dimenSkin.label.fontSize = Screen.width / 20;

		this.popMsgSkin.label.fontSize = this.scale;
		this.popMsgSkin.button.fontSize = this.scale;
		this.popMsgSkin.box.fontSize = this.scale;
		this.popMsgSkin.textField.fontSize = this.scale;
	}
}
