/*
 * Shows a short-lived bonus text: it appears tilted and enlarged, fades in with its shadow, holds,
 * then shrinks and fades out before destroying its own object. Pausing freezes its timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusHit : MonoBehaviour{
	private Color colorA;
	private Color colorB;

	private Text text;
	private Shadow shadow;
	private bool isPause = false;
	private float timer = 0f;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		shadow = GetComponent<Shadow>();

		colorA=text.color;
		colorB=colorA;
		colorB.a = 0f;

		// The integer Range overload excludes its maximum, so the tilt is -20 to 19 degrees.
		transform.Rotate( new Vector3(0,0, Random.Range(-20, 20)) );
		transform.localScale = new Vector3(1.2f,1.2f,1f);
		text.color = colorB;
		shadow.effectColor = new Color(0f, 0f, 0f, 0f);


	}
	
	// Update is called once per frame
	void Update () {
		if (isPause) {
			return;
		}
		timer += Time.deltaTime;
		if (timer < 0.2f) {
			//shrink in and fade in the text and its shadow
			transform.localScale = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1f), new Vector3(1f, 1f, 1f), timer * 5f);
			text.color = Color.Lerp(colorB, colorA, timer * 5f);
			shadow.effectColor = Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(0f,0f,0f,1f), timer * 5f);
		} else if (timer < 0.5f) {
			text.color = colorA;
			shadow.effectColor = new Color(0f, 0f, 0f, 1f);
		} else if (timer < 0.8f) {
			// Maps 0.5–0.8 s onto 0–1, so at 0.65 s the scale is 0.6.
			float t = (timer-0.5f) / 0.3f;
			transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.2f, 0.2f, 0.2f), t);
			text.color = Color.Lerp(colorA, colorB, t);
			shadow.effectColor = Color.Lerp(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), t);
		} else {
			Destroy(gameObject);
		}
	}
}
