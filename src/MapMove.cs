using UnityEngine;

public class MapMove : MonoBehaviour
{
    private OnTonch InitTonch;
    private Vector3 NowPosition = new Vector3(0, 0, 0);
    public float MoveSpeed = 20f;
    private Vector3 StartPosition;



    // Use this for initialization
    void Start()
    {
        InitTonch = Camera.mainCamera.GetComponent<OnTonch>();
        StartPosition = this.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The layer moves 1/MoveSpeed of the camera's offset from where it stood at start. With a camera
        // offset of 100 and MoveSpeed 20, the layer shifts 5. MoveSpeed must not be zero.
        NowPosition.x = StartPosition.x + (Camera.mainCamera.gameObject.transform.position.x - InitTonch.StartPosition.x) / MoveSpeed;
        NowPosition.y = this.transform.position.y;
        NowPosition.z = this.transform.position.z;
        this.transform.position = (NowPosition);
    }
}
