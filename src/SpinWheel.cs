/*
 * Rotates the object about z by 270 degrees over 3 seconds, shaped by AnimationCurve; calls to
 * Spin during a spin are ignored.
 */
using UnityEngine;
using System.Collections;

public class SpinWheel : MonoBehaviour
{
	public AnimationCurve AnimationCurve;
	private bool m_spinning;

	public void Spin()
	{
		if (!m_spinning)
			StartCoroutine(DoSpin());
	}

	private IEnumerator DoSpin()
	{
		m_spinning = true;

		float timer = 0.0f;
		float startAngle = transform.eulerAngles.z;
		float time = 3.0f;
		float maxAngle = 270.0f;
		while (timer < time)
		{
			float angle = AnimationCurve.Evaluate(timer / time) * maxAngle;
			transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		// Snaps to the exact end angle, since the loop stops before the curve reaches t 1.
		transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);

		m_spinning = false;
	}
}
