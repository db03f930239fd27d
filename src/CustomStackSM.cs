/*
 * Pushes the default state on Start, updates states with unscaled time each frame, and eases the
 * focus rect toward the current state's rect.
 */
using UnityEngine;
using CydaLin;

public class CustomStackSM : BaseStackStateMachineComponent {
	public BaseStackStateComponent defaultState;
	public RectTransform focus;
	public float focusDamping = 1.0f;
	RectTransform focusTarget;
	
	void Start(){
		PushStateComponent(defaultState);
	}
	
	void Update(){
		UpdateState(Time.unscaledDeltaTime);
		// Until a state change sets a target, the focus eases toward this component's own rect.
		if(!focusTarget){
			focusTarget = rectTransform;
		}
		// At damping 1 and 60 fps, t is about 0.017, so the focus closes a small share of the gap
		// each frame.
		float t = focusDamping * Time.unscaledDeltaTime;
		focus.pivot = Vector2.Lerp(focus.pivot, focusTarget.pivot, t);
		focus.anchorMin = Vector2.Lerp(focus.anchorMin, focusTarget.anchorMin, t);
		focus.anchorMax = Vector2.Lerp(focus.anchorMax, focusTarget.anchorMax, t);
		focus.offsetMin = Vector2.Lerp(focus.offsetMin, focusTarget.offsetMin, t);
		focus.offsetMax = Vector2.Lerp(focus.offsetMax, focusTarget.offsetMax, t);
	}
	
	protected override void OnStateChanged(IStackState prevState, IStackState currentState){
		focusTarget = (currentState as CustomStackState).rectTransform;
	}
}
