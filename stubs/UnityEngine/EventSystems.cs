// Stand-in for UnityEngine.EventSystems' EventSystem, BaseEventData and ISelectHandler: the current
// event system and its selected object.
namespace UnityEngine.EventSystems
{
    /// <summary>Data passed with an event: the event system that sent it.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            EventSystem = eventSystem;
        }

        internal EventSystem EventSystem { get; private set; }
    }

    /// <summary>Gets OnSelect when its object becomes the selected one.</summary>
    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    /// <summary>Keeps which object is selected; current is the event system that was enabled last.</summary>
    public class EventSystem : MonoBehaviour
    {
        private GameObject _selected;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject
        {
            get { return _selected; }
        }

        /// <summary>Selects go and, when it is not null, sends OnSelect to each of its ISelectHandlers.</summary>
        public void SetSelectedGameObject(GameObject go)
        {
            _selected = go;
            if (go == null)
            {
                return;
            }
            BaseEventData data = new BaseEventData(this);
            foreach (ISelectHandler handler in go.GetComponents<ISelectHandler>())
            {
                handler.OnSelect(data);
            }
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
