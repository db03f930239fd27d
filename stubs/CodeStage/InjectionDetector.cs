// Stand-in for CodeStage Anti-Cheat Toolkit 1.x (not served on NuGet): InjectionDetector. From
// StartDetection on, an assembly loaded into the AppDomain from outside the .NET runtime's folders
// and the program's own folder (its packages), or from bytes with no file, counts as injected; the
// next frame calls the callback once, then the detector stops. Code the runtime generates (dynamic
// assemblies) is not counted.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
	public class InjectionDetector : MonoBehaviour
	{
		private static InjectionDetector instance;

		private Action onDetection;
		private volatile bool injected;

		public static void StartDetection(Action callback)
		{
			if (!instance)
			{
				instance = DetectorsHost.Add<InjectionDetector>();
				AppDomain.CurrentDomain.AssemblyLoad -= OnAssemblyLoad;
				AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
			}
			instance.onDetection = callback;
		}

		private static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			if (instance && IsInjected(args.LoadedAssembly))
				instance.injected = true;
		}

		private static bool IsInjected(Assembly assembly)
		{
			if (assembly.IsDynamic)
				return false;
			string location = assembly.Location;
			if (string.IsNullOrEmpty(location))
				return true;
			location = Path.GetFullPath(location);
			// .../shared/Microsoft.NETCore.App/<version>/System.Private.CoreLib.dll -> .../shared/
			string frameworks = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "..", ".."));
			string program = Path.GetFullPath(AppContext.BaseDirectory);
			return !location.StartsWith(frameworks, StringComparison.Ordinal) && !location.StartsWith(program, StringComparison.Ordinal);
		}

		void Update()
		{
			if (!injected || onDetection == null)
				return;
			Action callback = onDetection;
			onDetection = null;
			callback();
		}
	}
}
