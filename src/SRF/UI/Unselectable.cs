/*
 * Keeps its GameObject from staying selected: OnSelect only sets a flag, and the next Update
 * clears the EventSystem selection if it still points here.
 */
using UnityEngine.EventSystems;

namespace SRF.UI
{
    using UnityEngine;

    [AddComponentMenu("SRF/UI/Unselectable")]
    public sealed class Unselectable : SRMonoBehaviour, ISelectHandler
    {
        private bool _suspectedSelected;

        public void OnSelect(BaseEventData eventData)
        {
            _suspectedSelected = true;
        }

        private void Update()
        {
            if (!_suspectedSelected)
            {
                return;
            }

            if (EventSystem.current.currentSelectedGameObject == this.CachedGameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }

            // Reset even when another object is now selected, so later frames skip the check until
            // the next OnSelect.
            _suspectedSelected = false;
        }
    }
}
