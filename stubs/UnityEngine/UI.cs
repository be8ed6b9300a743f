// Stand-in for the Unity engine: the UI components the scripts set (Text, Image, Button) and
// RectTransformUtility.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;
        public Sprite overrideSprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Button : MonoBehaviour { }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // Maps the screen point 1:1 onto the rect's plane.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 n = rect.forward, p = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            worldPoint = p - n * Vector3.Dot(p - rect.position, n);
            return true;
        }
    }
}
