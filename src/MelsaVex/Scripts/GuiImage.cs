using UnityEngine;
using UnityEngine.UI;

namespace MelsaVex.VRSystem
{
    // a UI image that fades: the fading (0 to 1) is the image's alpha
    public class GuiImage : MonoBehaviour
    {
        public void SetFading(float fading)
        {
            Image image = GetComponent<Image>();
            Color color = image.color;
            color.a = fading;
            image.color = color;
        }
        //-
        public void DecreaseFading(float amount) { SetFading(Mathf.Max(GetFading() - amount, 0)); }
        //-
        public float GetFading() { return GetComponent<Image>().color.a; }
    }
}
