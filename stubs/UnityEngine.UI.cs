// Stands in for Unity's UnityEngine.UI: the Button and Text that the launcher's scene holds.
namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Button, this has no onClick.
    /// </summary>
    public class Button : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
