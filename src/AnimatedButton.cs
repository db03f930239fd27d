using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class AnimatedButton : UIBehaviour, IPointerDownHandler  {

	private Animator m_animator;
	public bool interactable = true;
	[SerializeField]
	private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

	// Holds the animator component.
	protected override void Start()
	{
		base.Start();
		// The GameObject needs an Animator with a "Pressed" state.
		m_animator = GetComponent<Animator>();
	}

	[System.Serializable]
	public class ButtonClickedEvent : UnityEvent {}

	// The delegates fired when the button is clicked. Multiple delegates can be added if necessary.
	public ButtonClickedEvent onClick
	{
		get { return m_OnClick; }
		set { m_OnClick = value; }
	}

	// Check if the user clicks on this button.
	public virtual void OnPointerDown(PointerEventData eventData)
	{
		// We only react based on the left mouse button.
		if (eventData.button != PointerEventData.InputButton.Left || !interactable)
			return;

		// Enter pressed state.
		Press();
	}

	// Immediately start the pressed animation and send click notification with delay.
	private void Press()
	{
		// Return if button is inactive.
		if (!IsActive())
			return;

		m_animator.Play("Pressed");
		// The click fires 0.1 s later so the Pressed animation can start first. Invoke finds the
		// method by its name, so renaming InvokeOnClickAction stops the click without any error.
		Invoke("InvokeOnClickAction", 0.1f);

	}

	private void InvokeOnClickAction()
	{
		m_OnClick.Invoke ();
	}
}
