// Stand-in for the Unity engine's UnityEngine.EventSystems (UI stand-in: no rendering, no sound, state only).
// No pointer input exists here: the typed `click` command calls a Button's onClick, or else the
// OnPointerDown of an IPointerDownHandler with the left button.
namespace UnityEngine.EventSystems
{
	// Base of the UI widgets. Its life-cycle methods are virtual so that a widget script can override
	// them and call base, as in Unity.
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() {}

		protected virtual void OnEnable() {}

		protected virtual void Start() {}

		protected virtual void OnDisable() {}

		protected virtual void OnDestroy() {}

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}

	public interface IEventSystemHandler {}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public class BaseEventData {}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0 }

		public InputButton button { get; set; }
	}
}
