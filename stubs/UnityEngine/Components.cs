// Stand-in for the engine's built-in components. Physics is not simulated: a Rigidbody only keeps
// its velocity and takes impulses, collisions and triggers are messages the host delivers, and a
// joint breaks when its component is destroyed. Rendering and sound only keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1;

		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			Vector3 force = new Vector3(x, y, z);
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				force = force * (1 / mass);
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				force = force * Engine.FrameTime;
			velocity = velocity + force;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public class ConfigurableJoint : Component
	{
		public Rigidbody connectedBody;
		public float breakForce = float.PositiveInfinity;
	}

	public class ConstantForce : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool layerCullSpherical;
		public float[] layerCullDistances = new float[32];
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = new Color(1, 1, 1);
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Color GetColor(string property)
		{
			Color color;
			colors.TryGetValue(property, out color);
			return color;
		}

		public void SetColor(string property, Color color)
		{
			colors[property] = color;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes the size from a PNG header; the pixels are not decoded.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}
}
