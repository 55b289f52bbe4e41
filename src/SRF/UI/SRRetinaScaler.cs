/*
 * At Start, switches the required CanvasScaler to a fixed scale factor on high-density screens,
 * using serialized threshold and scale values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SRF.UI
{
    [AddComponentMenu("SRF/UI/Retina Scaler")]
    [RequireComponent(typeof(CanvasScaler))]
    public class SRRetinaScaler : SRMonoBehaviour
    {
        [SerializeField]
        private float _retinaScale = 2;

        [SerializeField]
        private int _thresholdDpi = 250;

        public int ThresholdDpi
        {
            get { return this._thresholdDpi; }
        }

        public float RetinaScale
        {
            get { return this._retinaScale; }
        }

        private void Start()
        {
            float dpi = Screen.dpi;
            // Screen.dpi is 0 when the platform cannot report it, so the scaler is left as
            // configured.
            if (dpi <= 0)
            {
                return;
            }

            // Strictly greater: with the defaults, 326 dpi gets scaleFactor 2, while exactly 250
            // dpi is left unchanged.
            if (dpi > this.ThresholdDpi)
            {
                // High DPI device: Scale any UI to look like high-def
                CanvasScaler canvasScaler = this.GetComponent<CanvasScaler>();
                canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
                canvasScaler.scaleFactor = this.RetinaScale;
            }
        }
    }
}
