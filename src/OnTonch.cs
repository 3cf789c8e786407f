using UnityEngine;

public class OnTonch : MonoBehaviour
{
    public Vector3 StartPosition;
}
