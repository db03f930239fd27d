// Stand-in for Apex Path / Apex Steer (not served on NuGet): SteerableUnitComponent moves the unit
// each frame at the velocity its SteerForPathComponent asks for, at its HumanoidSpeedComponent's
// speed, and holds that velocity.
using UnityEngine;
using Apex.Steering.Components;

namespace Apex.Steering
{
	public class SteerableUnitComponent : MonoBehaviour
	{
		public Vector3 actualVelocity { get; private set; }

		void Update()
		{
			SteerForPathComponent path = GetComponent<SteerForPathComponent>();
			HumanoidSpeedComponent speed = GetComponent<HumanoidSpeedComponent>();
			actualVelocity = path && path.enabled && speed ? path.Steer(speed.speed) : Vector3.zero;
			transform.position += actualVelocity * Time.deltaTime;
		}

		public void Stop()
		{
			actualVelocity = Vector3.zero;
		}
	}
}
