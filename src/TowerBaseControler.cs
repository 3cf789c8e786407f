using UnityEngine;

public class TowerBaseControler : MonoBehaviour
{
    public GameObject hurtObject;
    public GameObject TowerObject;
}
