/*
 * Tiles a sprite endlessly to the right: Start lays eleven copies after the template item, and
 * Update adds one more per frame while the camera's right edge plus 2 units passes the newest
 * copy.
 */
using UnityEngine;

public class BackgroundRepeat : MonoBehaviour
{
    public SpriteRenderer item;
    public SpriteRenderer clone;

    Vector3 lastPosition;
    Vector3 lastLocalPosition;

    public Camera camera;

    // Use this for initialization
    void Start()
    {
        lastLocalPosition = item.transform.localPosition;
        lastPosition = item.transform.position;
        AddItem();
        AddItem();
        AddItem();
        AddItem();
        AddItem();

        AddItem();
        AddItem();
        AddItem();
        AddItem();
        AddItem();
        AddItem();
    }

    // Update is called once per frame
    void Update()
    {
        // orthographicSize is half the view height, and times the aspect ratio it gives half the
        // width; e.g. size 5 at 1920x1080 with camera x 10 gives an edge near 18.9.
        float f = (camera.orthographicSize * Screen.width / Screen.height) + camera.transform.position.x;
        if (f + 2 > lastPosition.x)
        {
            AddItem();
        }
    }

    void AddItem()
    {
        // Each copy steps one sprite width less 0.015, so neighbours overlap slightly.
        lastLocalPosition.x += (item.bounds.size.x - 0.015f);

        Transform clone = Instantiate(item.transform, default(Vector2), Quaternion.identity);
        clone.parent = this.transform;
        clone.localPosition = lastLocalPosition;
        lastPosition = clone.position;
        if (clone.GetComponent<DestroyAfterCamera>() != null)
        {
            clone.GetComponent<DestroyAfterCamera>().enabled = true;
        }
    }
}
