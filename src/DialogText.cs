using UnityEngine;

public class DialogText : MonoBehaviour
{
    public UILabel textlabel;
    public string functionName;
    public GameObject target;
    public int DilaTextType;
}
