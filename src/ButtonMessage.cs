using UnityEngine;

namespace Common.gui
{
    public class ButtonMessage : MonoBehaviour
    {
        public GameObject target;
        public string functionName;

        public void SetCanOnClick(bool can)
        {
        }
    }
}
