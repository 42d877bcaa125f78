/*
 * Scatters background props once on wake: it steps startPosition right by a random gap between
 * minStep and maxStep and clones a random itemsToClone entry under this object until x reaches
 * boundX.
 */
using System;
using UnityEngine;

public class BackgroundItems : MonoBehaviour
{
    public Transform[] itemsToClone;
    public Transform startPosition;

    public float minStep = 0.5f;
    public float maxStep = 6f;
    public float boundX = 20f;

    // Use this for initialization
    void Awake()
    {
        GenerateItems();
    }

    void GenerateItems()
    {
        // The do-while places at least one item even when startPosition already lies past boundX.
        do
        {
            startPosition.position = new Vector3(startPosition.position.x + UnityEngine.Random.Range(minStep, maxStep), startPosition.position.y, startPosition.position.z);
            Transform clone = Instantiate(itemsToClone[UnityEngine.Random.Range(0, itemsToClone.Length)], startPosition.position, Quaternion.identity);
            clone.parent = this.transform;
        }
        while (startPosition.position.x < boundX);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
