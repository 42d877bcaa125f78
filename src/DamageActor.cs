/*
 * Shows damage by swapping the sprite: each Hit costs one health, and the skin is picked by the
 * remaining health fraction.
 */
using UnityEngine;

public class DamageActor : MonoBehaviour
{
	public Sprite[] skins;
	public SpriteRenderer skin;
	public GameObject hitEfect;
	public float health = 10;
	public float maxHealth = 10;
	
	void Start()
	{
		RefreshSkin();
	}

	public void Hit(Vector3 pos)
	{
		if(hitEfect != null && health > 0)
			Instantiate(hitEfect, pos, Quaternion.identity);
		health--;
		RefreshSkin();
	}

	void RefreshSkin()
	{
		// The cast truncates toward zero, so with 4 skins and maxHealth 10 the index is still 0 at
		// health -2 and only turns negative at -3.
		var index = (int)(skins.Length * (health / maxHealth));
		if(index < 0)
		{
			skin.gameObject.SetActive(false);
			return;
		}
		if(index > skins.Length-1)
			index = skins.Length-1;
		skin.sprite = skins[index];
	}
}
