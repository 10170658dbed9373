// Stand-in for Unity's built-in components and assets: Camera, textures (PNG through
// StbImageWriteSharp), materials, renderers, meshes, ParticleSystem (particles that age and move
// by their velocity), AudioSource, Animation, colliders and CanvasGroup. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public DepthTextureMode depthTextureMode;

        /// <summary>A perspective camera: z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * MathF.Tan(fieldOfView * MathF.PI / 360f);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * halfWidth, (2f * position.y / Screen.height - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Texture : Object
    {
        internal Color32[] pixels;

        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Copies that part of the rendered screen, rows from the bottom as Unity counts them.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Always reads the screen, where Unity reads from RenderTexture.active when one is
            // set.
            Color32[] screen = Screen.Pixels;
            for (int row = 0; row < (int)source.height; row++)
                for (int col = 0; col < (int)source.width; col++)
                {
                    int sx = (int)source.x + col, sy = (int)source.y + row, dx = destX + col, dy = destY + row;
                    if (sx < 0 || sy < 0 || sx >= Screen.width || sy >= Screen.height || dx >= width || dy >= height)
                        throw new ArgumentException("Trying to read pixel out of bounds");
                    pixels[dy * width + dx] = screen[sy * Screen.width + sx];
                }
        }

        /// <summary>
        /// Empty, because ReadPixels and EncodeToPNG use the pixels array directly, so there is
        /// nothing to upload to the GPU as Unity's Apply does.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            byte[] rgb = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 3;
                    rgb[i] = c.r;
                    rgb[i + 1] = c.g;
                    rgb[i + 2] = c.b;
                }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(rgb, width, height, ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
    }

    public static class Graphics
    {
        /// <summary>Copies source into dest, or into the screen when dest is null, scaled to its size.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            Color32[] pixels = dest == null ? Screen.Pixels : dest.pixels;
            int width = dest == null ? Screen.width : dest.width, height = dest == null ? Screen.height : dest.height;
            if (width == source.width && height == source.height)
            {
                Array.Copy(source.pixels, pixels, pixels.Length);
                return;
            }
            for (int y = 0; y < height; y++)
            {
                int row = y * source.height / height * source.width;
                for (int x = 0; x < width; x++)
                    pixels[y * width + x] = source.pixels[row + x * source.width / width];
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = Color.white;

        public void SetTexture(string propertyName, Texture value)
        {
            textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return textures.TryGetValue(propertyName, out Texture t) ? t : null;
        }
    }

    public class Renderer : Component
    {
        Material current;

        public Material material
        {
            get { return current ?? (current = new Material()); }
            set { current = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public sealed class Mesh : Object
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public Vector3 velocity;
            public float startLifetime;
            public float remainingLifetime;
        }

        readonly List<Particle> particles = new List<Particle>();
        float toEmit;
        bool playing;

        public float time;
        public float duration = 5f;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startLifetime = 2f;
        public float emissionRate = 10f;

        public bool isPlaying
        {
            get { return playing; }
        }

        public int particleCount
        {
            get { return particles.Count; }
        }

        public void Play()
        {
            playing = true;
        }

        /// <summary>Emits from the object along its forward axis, then ages and moves each particle.</summary>
        internal void Tick(float dt)
        {
            if (!playing) return;
            time += dt;
            // Always wraps, as if looping were on, where Unity stops a non-looping system once it
            // reaches its duration.
            if (time >= duration) time -= duration;
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle p = particles[i];
                p.remainingLifetime -= dt;
                p.position += p.velocity * dt;
                if (p.remainingLifetime <= 0f) particles.RemoveAt(i);
                else particles[i] = p;
            }
            // Every particle starts at the object's position with the same velocity, with none of
            // the spread from an emission shape such as Unity's default cone.
            for (toEmit += emissionRate * dt; toEmit >= 1f; toEmit -= 1f)
                particles.Add(new Particle { position = transform.position, velocity = transform.rotation * Vector3.forward * startSpeed, startLifetime = startLifetime, remainingLifetime = startLifetime });
        }

        public int GetParticles(Particle[] into)
        {
            int n = Math.Min(into.Length, particles.Count);
            particles.CopyTo(0, into, 0, n);
            return n;
        }

        public void SetParticles(Particle[] from, int size)
        {
            particles.Clear();
            for (int i = 0; i < size; i++)
                particles.Add(from[i]);
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, since no clip ever ends, and volume and mute change
        /// nothing.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public sealed class AnimationState
    {
        public float speed = 1f;
        internal bool playing;
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>
        /// Any name gets a state, so this always returns true, where Unity returns false for a clip
        /// the component does not have.
        /// </summary>
        public bool Play(string animation)
        {
            foreach (AnimationState state in states.Values)
                state.playing = false;
            this[animation].playing = true;
            return true;
        }

        public void Stop(string name)
        {
            this[name].playing = false;
        }

        public bool IsPlaying(string name)
        {
            return states.TryGetValue(name, out AnimationState state) && state.playing;
        }
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
