using UnityEngine;

public class BackgroundParallax : MonoBehaviour
{
    public Camera camera;
    public float moveSpeed;

    Vector3 startPositionCamera;
    Vector3 startPosition;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
        startPositionCamera = camera.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = startPosition + (camera.transform.position - startPositionCamera) * moveSpeed;
    }
}
