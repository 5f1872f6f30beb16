/*
 * gives each test a fresh host after resetting prefs and static flags, with console output
 * captured for Output. Do feeds lines to host.Run, and helpers find pedestrians and objects by
 * name. Shared statics are why parallel runs are disabled.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using ZENVOVIK;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	//each test gets a fresh scene of the example host, fresh prefs and statics, and the console's lines
	public abstract class SceneTest : IDisposable
	{
		private readonly TextWriter m_Console = Console.Out;
		private readonly StringWriter m_Output = new StringWriter();
		protected readonly Host host;

		protected SceneTest()
		{
			// reset before the host is built so the new scene starts from cleared state.
			EngineLoop.Clear();
			PlayerPrefs.DeleteAll();
			ConfigSaver.CONFIG_SAVER = null;
			MainDefines.FPS_CAMERA = false;
			SceneConnector.PAUSE_MODE = SceneConnector.SPECIAL_PAUSE = SceneConnector.STORE_PAUSE = false;
			PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART = 0;
			// redirected before the host exists, so its construction output is captured too.
			Console.SetOut(m_Output);
			host = new Host();
		}

		public void Dispose()
		{
			Console.SetOut(m_Console);
		}

		protected void Do(params string[] lines)
		{
			foreach (string line in lines)
			{
				host.Run(line);
			}
		}

		protected string Output => m_Output.ToString();
		protected Pedestrian Player => Ped("player");
		protected Pedestrian Ped(string name) => host.scene.pedestrians[name];
		protected bool Shown(string name) => host.scene.objects[name].activeSelf;
		protected Transform Part(Pedestrian p, string name) => p.transform.GetTransformInChildsByName(name);
		protected Animator Anim(Pedestrian p) => Part(p, "PedBase").GetComponent<Animator>();
		protected int Count(string objectName) => EngineLoop.s_Objects.Count(g => g.name == objectName);

		//placed with the code's own Resurrect, facing that way
		protected void Place(string name, float x, float z, float yaw = 0)
		{
			// Place("walker", 0, -2) runs "call walker Resurrect 0,0,-2".
			Do("call " + name + " Resurrect " + x + ",0," + z);
			Ped(name).transform.rotation = Quaternion.Euler(0, yaw, 0);
		}

		protected void Unlock(string weapons)
		{
			Do("pref ConfigSaver {\"listOfUnlockedWeapons\":[" + weapons + "]}");
		}

		protected static void Near(float expected, float actual, float tolerance)
		{
			Assert.InRange(actual, expected - tolerance, expected + tolerance);
		}

		protected static float Yaw(Transform t)
		{
			// forward (0,0,-1) gives atan2(0,-1), i.e. 180; results lie in -180..180.
			return (float)(Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI);
		}
	}
}
