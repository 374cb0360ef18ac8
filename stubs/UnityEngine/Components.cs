// Stand-ins for UnityEngine's components and assets. They keep what they are told and simulate
// nothing: no collisions, rendering or sound. The camera computes real screen and world positions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A plain perspective camera looking along +z from its position
	public class Camera : Behaviour
	{
		// The camera on the object tagged "MainCamera"
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// Half the height of the view at distance 1, for Unity's default 60 degrees
		float HalfHeight { get { return (float)Math.Tan(Math.PI / 6); } }

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 direction = new Vector3((position.x / Screen.width * 2 - 1) * HalfHeight * Aspect, (position.y / Screen.height * 2 - 1) * HalfHeight, 1);
			return new Ray(transform.position, direction);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3((d.x / d.z / (HalfHeight * Aspect) + 1) * 0.5f * Screen.width, (d.y / d.z / HalfHeight + 1) * 0.5f * Screen.height, d.z);
		}
	}

	// Records what it was told to play
	public class Animation : Behaviour
	{
		public string lastPlayed;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Play(string animation)
		{
			lastPlayed = animation;
			isPlaying = true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// Records what it was told: playing or not, the volume, each clip played once over the rest
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public List<AudioClip> oneShots = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShots.Add(clip);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height;
	}

	// Velocity is kept, not simulated
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void WakeUp()
		{
		}
	}

	public class Collision
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	// No colliders are simulated: a raycast hits nothing; the frame loop adds gravity to velocities
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
