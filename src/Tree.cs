/*
 * On start, randomly mirrors the tree, then puts a random leaf prefab at each position with a 90
 * percent chance and parents it to the tree.
 */
using UnityEngine;

public class Tree : MonoBehaviour
{
	public Transform[] Leafs;
	public Transform[] positions;
	// Use this for initialization
	void Start ()
	{
		if(Random.Range(0f, 1f) > 0.5f)
			transform.localScale = new Vector3(-1, 1, 1);
		foreach(var p in positions)
		{
			if(Random.Range(0f, 1f) > 0.1f)
			{
				var leaf = Instantiate(Leafs[Random.Range(0, Leafs.Length)], p.position, Quaternion.identity);
				leaf.parent = transform;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
