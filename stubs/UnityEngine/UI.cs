// Stand-in for UnityEngine.UI's Text and CanvasScaler: nothing is laid out or drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI text; SetLayoutDirty is the hook that subclasses extend.</summary>
    public class Text : MonoBehaviour
    {
        public virtual void SetLayoutDirty()
        {
        }
    }

    /// <summary>How a canvas scales its UI; only the settings are kept.</summary>
    public class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize,
        }

        [SerializeField]
        private ScaleMode _uiScaleMode = ScaleMode.ConstantPixelSize;

        [SerializeField]
        private float _scaleFactor = 1f;

        public ScaleMode uiScaleMode
        {
            get { return _uiScaleMode; }
            set { _uiScaleMode = value; }
        }

        public float scaleFactor
        {
            get { return _scaleFactor; }
            set { _scaleFactor = value; }
        }
    }
}
