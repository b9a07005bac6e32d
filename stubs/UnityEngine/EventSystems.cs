// Stands in for UnityEngine.EventSystems: UIBehaviour, IDragHandler and PointerEventData.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsDestroyed()
        {
            return this == null;
        }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }
}
