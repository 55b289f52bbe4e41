/*
 * Text component that raises LayoutDirty with itself after the base class marks its layout dirty;
 * with no subscribers, only the base behavior runs.
 */
namespace SRF.UI
{
    using System;
    using UnityEngine.UI;

    [UnityEngine.AddComponentMenu("SRF/UI/SRText")]
    public class SRText : Text
    {
        public event Action<SRText> LayoutDirty;

        public override void SetLayoutDirty()
        {
            base.SetLayoutDirty();

            if (this.LayoutDirty != null)
            {
                this.LayoutDirty(this);
            }
        }
    }
}
