// Stand-in for Unity's built-in components and assets that the scripts only set and read: Camera,
// AudioSource, AudioListener, GUILayer, GUITexture, Skybox, renderers, ParticleEmitter, and blank
// textures, materials, clips and text assets. Nothing is drawn or played.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Material : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Engine.LiveObjects().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        // A perspective projection of the whole screen: x and y in pixels, z the distance ahead.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * position.z * tan * aspect, ny * position.z * tan, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioListener : Behaviour { }
    public class GUILayer : Behaviour { }
    public class Skybox : Behaviour { public Material material; }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class Renderer : Component { public bool enabled = true; }
    public class MeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public float minEmission, maxEmission, maxEnergy;
    }
}
