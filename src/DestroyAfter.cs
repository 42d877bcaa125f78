/*
 * Counts timer down every frame and destroys the object once it drops below zero.
 */
using UnityEngine;
public class DestroyAfter : MonoBehaviour {
    public float timer = .5f;  private void Start () {	}  private void Update () {
		timer -= Time.deltaTime;

		if(timer < 0)
			Destroy(gameObject);
	}
}
