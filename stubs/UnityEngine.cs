// Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the members that the game's
// scripts call, and the host's part: Host runs the frame loop, Input.SetAxis sets the mouse axes and
// an AudioClip holds the samples a source plays. There is no renderer, physics or editor: the host
// delivers a trigger with SendMessage("OnTriggerEnter", collider).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Clones a GameObject with copies of its components, placed there and not parented.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The first component is its Transform, made anew above.
			foreach(Component component in source.components.Skip(1))
			{
				Component clone = (Component)component.MemberwiseClone();
				if(clone is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.Attach(clone);
			}
			return copy;
		} //end Instantiate

		/// <summary>
		/// Takes a GameObject and its children out of the scene; null does nothing.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if(obj is GameObject gameObject)
				GameObject.scene.RemoveAll(g => g.transform.IsChildOf(gameObject.transform));
		} //end Destroy
	} //end Object

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			scene.Add(this);
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Adds T, after the components that its RequireComponent attributes name and it lacks.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			foreach(RequireComponent require in typeof(T).GetCustomAttributes<RequireComponent>(true))
			{
				if(!components.Any(require.type.IsInstanceOfType))
					Attach((Component)Activator.CreateInstance(require.type));
			}
			return Attach(new T());
		} //end AddComponent

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g => g.name == name);
		}

		/// <summary>
		/// Calls the method of that name on each MonoBehaviour, with the value when it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}
	} //end GameObject

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	} //end Component

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	} //end MonoBehaviour

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	} //end RequireComponent

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		private Quaternion localRotation = Quaternion.identity;
		private Transform parentTransform;

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public int childCount { get { return GameObject.scene.Count(g => g.transform.parent == this); } }

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		/// <summary>
		/// Turns by Euler angles in degrees about its own axes: z, then x, then y.
		/// </summary>
		public void Rotate(float x, float y, float z)
		{
			rotation = rotation * Quaternion.AngleAxis(y, new Vector3(0, 1, 0)) * Quaternion.AngleAxis(x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(z, new Vector3(0, 0, 1));
		}

		internal bool IsChildOf(Transform ancestor)
		{
			for(Transform t = this; t != null; t = t.parent)
			{
				if(t == ancestor)
					return true;
			}
			return false;
		} //end IsChildOf
	} //end Transform

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal N.Vector3 value { get { return new N.Vector3(x, y, z); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return value.Length(); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.value + b.value); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.value - b.value); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.value * d); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	} //end Vector3

	public struct Quaternion
	{
		internal N.Quaternion value;

		internal Quaternion(N.Quaternion value)
		{
			this.value = value;
		}

		internal static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.value, angle * MathF.PI / 180));
		}

		/// <summary>
		/// The rotation that turns z to forward, with y kept as near world up as it can be.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			if(forward.magnitude < 1e-5f)
				return identity;
			N.Vector3 z = forward.normalized.value;
			N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
			N.Vector3 y = N.Vector3.Cross(z, x);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		} //end LookRotation

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(N.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)));
		}

		internal static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(N.Quaternion.Inverse(rotation.value));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.value * b.value); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return new Vector3(N.Vector3.Transform(point.value, rotation.value)); }
	} //end Quaternion

	public static class Mathf
	{
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Log(float f) { return MathF.Log(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	} //end Mathf

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	} //end Debug

	public static class Time
	{
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get { return Host.fixedStep ? Host.fixedDeltaTime : Host.frameTime; } }
	} //end Time

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		/// <summary>
		/// The host's part: the value that GetAxis gives for the axis from now on.
		/// </summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}
	} //end Input

	public enum FFTWindow
	{
		BlackmanHarris
	}

	/// <summary>
	/// Mono samples and their frequency: the host's input.
	/// </summary>
	public class AudioClip : Object
	{
		internal readonly float[] samples;
		internal readonly int frequency;

		public AudioClip(float[] samples, int frequency)
		{
			this.samples = samples;
			this.frequency = frequency;
		}
	} //end AudioClip

	public class AudioSource : Component
	{
		public float pitch = 1;
		public float volume = 1;
		public AudioClip clip;
		private float playTime;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			playTime = Time.time;
		}

		/// <summary>
		/// Magnitudes of the first numSamples bins of the Blackman-Harris windowed DFT of the
		/// 2 numSamples clip samples at the play position; all zero when nothing plays.
		/// </summary>
		public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
		{
			float[] spectrum = new float[numSamples];
			if(!isPlaying || clip == null)
				return spectrum;
			int start = (int)((Time.time - playTime) * clip.frequency);
			int count = 2 * numSamples;
			double[] windowed = new double[count];
			for(int j = 0; j < count && start + j < clip.samples.Length; j++)
			{
				double phase = 2 * Math.PI * j / (count - 1);
				windowed[j] = clip.samples[start + j] * (0.35875 - 0.48829 * Math.Cos(phase) + 0.14128 * Math.Cos(2 * phase) - 0.01168 * Math.Cos(3 * phase));
			}
			for(int k = 0; k < numSamples; k++)
			{
				double re = 0;
				double im = 0;
				for(int j = 0; j < count; j++)
				{
					re += windowed[j] * Math.Cos(2 * Math.PI * k * j / count);
					im -= windowed[j] * Math.Sin(2 * Math.PI * k * j / count);
				}
				spectrum[k] = (float)Math.Sqrt(re * re + im * im);
			}
			return spectrum;
		} //end GetSpectrumData
	} //end AudioSource

	/// <summary>
	/// The host's part of Unity: the scene's frame loop.
	/// </summary>
	public static class Host
	{
		internal const float fixedDeltaTime = 0.02f;
		internal static double time;
		internal static bool fixedStep;
		private static int fixedSteps;

		/// <summary>
		/// The host's setting: the seconds a frame takes, 0.02 s unless a test sets it.
		/// </summary>
		public static float frameTime = fixedDeltaTime;

		/// <summary>
		/// Runs frames: each MonoBehaviour of the scene gets Start before its first call; FixedUpdate
		/// runs in 0.02 s steps, as many as catch up with the frame's time, then Update and LateUpdate
		/// run once; then the time advances.
		/// </summary>
		public static void Run(float seconds)
		{
			for(int step = (int)Math.Round(seconds / frameTime); step > 0; step--)
			{
				for(fixedStep = true; fixedSteps * (double)fixedDeltaTime <= time + 1e-6; fixedSteps++)
					Call("FixedUpdate");
				fixedStep = false;
				Call("Update");
				Call("LateUpdate");
				time += frameTime;
			}
		} //end Run

		private static void Call(string phase)
		{
			foreach(MonoBehaviour behaviour in GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if(!GameObject.scene.Contains(behaviour.gameObject))
					continue;
				if(!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
				behaviour.Call(phase);
			}
		} //end Call

		/// <summary>
		/// Clears the scene, the time and the axes for a new scene.
		/// </summary>
		public static void Reset()
		{
			GameObject.scene.Clear();
			Input.axes.Clear();
			time = 0;
			fixedSteps = 0;
			frameTime = fixedDeltaTime;
		}
	} //end Host
}
