// Stand-in for uTools' uTweenColor: while enabled, swings the colour of the Graphic on its object
// between two colours.
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
    public class uTweenColor : MonoBehaviour
    {
        public Color from = Color.white;
        public Color to = Color.red;
        public float duration = 0.5f;

        void Update()
        {
            float t = Time.time / duration % 2f;
            GetComponent<Graphic>().color = Color.LerpUnclamped(from, to, t > 1f ? 2f - t : t);
        }
    }
}
