/*
 * Animates a UI panel's scale and image tint between a shown state and a hidden state. Show
 * activates the object and starts from the hidden look. Hide plays the reverse and deactivates the
 * object once its timer drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudPanel : MonoBehaviour {

	bool showStart = false;
	bool hideStart = false;
	
	public Vector3 showScale = new Vector3(1,1,1);
	public Vector3 hideScale = new Vector3(2,2,2);
	public Color showColor = new Color(1,1,1,0);
	public Color hideColor = new Color(1,1,1,0);

	public float hideTime = 0.4f;
	public float showTime = 0.4f;	
	float timer;

	Image image;

	void Start () {
		image = this.GetComponent<Image>();
	}
	
	void Update () {
		if(showStart){
			timer -= Time.deltaTime;
			// The timer counts down from showTime, so the ratio goes from 1 to 0 and the scale
			// moves from hideScale to showScale. Lerp clamps the ratio, so after zero the panel
			// stays at showScale.
			this.transform.localScale = Vector3.Lerp(showScale,hideScale, timer/showTime);

			if(image != null){
				image.color = Color.Lerp(showColor,hideColor,timer/showTime);
			}
		}
		else if(hideStart){
			timer -= Time.deltaTime;
			this.transform.localScale = Vector3.Lerp(hideScale,showScale, timer/hideTime);

			if(image != null){
				image.color = Color.Lerp(hideColor,showColor,timer/hideTime);
			}

			if(timer < 0){
				this.gameObject.SetActive(false);
			}
		}
	}

	public void Show(){
		showStart = true;
		hideStart = false;
		timer = showTime;
		this.transform.localScale = hideScale;
		if(image != null){
			image.color = hideColor;
		}
		this.gameObject.SetActive(true);
	}
    
	public void Hide(){
		showStart = false;
		hideStart = true;
		timer = hideTime;
		this.transform.localScale = showScale;

		if(image != null){
			image.color = showColor;
		}
	}
}
