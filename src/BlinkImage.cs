using UnityEngine;
using UnityEngine.UI;

public class BlinkImage : MonoBehaviour {

    private Image img;
    private float timer = 0;

    // Use this for initialization
    void Start () {
        img = GetComponent<Image>();


    }
	
	// Update is called once per frame
	void Update () {

        timer += Time.deltaTime;

        var t = img.color;

        img.color = new Color(t.r, t.g, t.b, Mathf.Abs(Mathf.Sin(timer)));

    }
}
