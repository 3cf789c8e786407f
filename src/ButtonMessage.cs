using UnityEngine;

namespace Common.gui
{
    /// <summary>A button's click sends functionName to target with this GameObject, unless clicks are off.</summary>
    public class ButtonMessage : MonoBehaviour
    {
        public GameObject target;
        public string functionName;
        private bool canOnClick = true;

        public void SetCanOnClick(bool can)
        {
            canOnClick = can;
        }

        void OnClick()
        {
            if (!canOnClick || target == null || string.IsNullOrEmpty(functionName))
            {
                return;
            }
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
