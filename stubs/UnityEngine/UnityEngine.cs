// Remplaçant simple de UnityEngine (Unity 4) : Unity n'est pas sur ces machines et n'est pas refait.
// Il ne porte que les membres que les scripts appellent, plus ce qu'il faut pour construire les objets
// et leur envoyer les messages de Unity (Start, Update, OnGUI, OnMouseDown, OnTriggerEnter/Exit) par SendMessage.
// Ni physique, ni rendu, ni fichiers de scène : GUI écrit ce qu'il dessine.
using System;
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Sort l'objet de la scène, ou le composant de son objet
        public static void Destroy(Object obj)
        {
            // Removal happens at once in this stub, while Unity only destroys the object after the
            // current frame's updates, so code that reads the object later in the same frame sees
            // it gone here.
            if (obj is GameObject)
                GameObject.scene.Remove((GameObject)obj);
            else
                ((Component)obj).gameObject.composants.Remove((Component)obj);
        }

        // Copie l'objet et ses composants à la position et la rotation données
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject modele = (GameObject)original;
            GameObject copie = new GameObject(modele.name + "(Clone)");
            copie.tag = modele.tag;
            copie.SetActive(modele.activeSelf);
            copie.transform.position = position;
            copie.transform.rotation = rotation;
            foreach (Component c in modele.composants)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)c.MemberwiseClone();
                cc.gameObject = copie;
                copie.composants.Add(cc);
            }
            return copie;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> composants = new List<Component>();
        bool actif = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf { get { return actif; } }

        public void SetActive(bool value) { actif = value; }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            composants.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in composants)
                if (c is T)
                    return (T)c;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null here, as it does in Unity for a defined tag,
            // but an undefined tag also gives null in this stub, where Unity throws.
            foreach (GameObject o in scene)
                if (o.actif && o.tag == tag)
                    return o;
            return null;
        }

        // Appelle la méthode nommée, privée ou non, de chaque MonoBehaviour actif d'un objet actif de la scène
        public void SendMessage(string methodName, object value = null)
        {
            if (!actif || !scene.Contains(this))
                return;
            foreach (Component c in composants.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null || !m.enabled)
                    continue;
                // When no behaviour has a matching method, nothing happens in this stub, while
                // Unity's default SendMessage logs an error for a message with no receiver.
                foreach (MethodInfo methode in m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (methode.Name == methodName && methode.GetParameters().Length == (value == null ? 0 : 1))
                    {
                        methode.Invoke(m, value == null ? null : new object[] { value });
                        break;
                    }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }
    public class Collider : Component { }
    public class TextMesh : Component { public string text; }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Transform parent;

        // Déplacement dans le repère de l'objet
        public void Translate(Vector3 translation) { position = position + rotation.Tourner(translation); }

        // Tourne l'axe avant (+z) vers le point
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude == 0)
                return;
            rotation = Quaternion.Euler(-Quaternion.Degres(Math.Asin(d.y / d.magnitude)), Quaternion.Degres(Math.Atan2(d.x, d.z)), 0);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parametres = new Dictionary<string, bool>();
        public float speed = 1;
        /// <summary>
        /// A name never declared is simply stored here, while Unity warns that the parameter does
        /// not exist and stores nothing.
        /// </summary>
        public void SetBool(string name, bool value) { parametres[name] = value; }
        public bool GetBool(string name) { return parametres.ContainsKey(name) && parametres[name]; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true for good in this stub, while in Unity it turns false once the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class GUIText : Behaviour
    {
        public Vector2 pixelOffset;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public int fontSize;
        public Font font;
        public Color color;
    }

    public class Texture : Object { }
    public class Font : Object { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    // Degrés, y vers le haut ; Euler tourne autour de z, puis de x, puis de y, comme Unity
    public struct Quaternion
    {
        N.Quaternion q;

        public static Quaternion Euler(float x, float y, float z)
        {
            float rad = (float)Math.PI / 180;
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 avant = Tourner(new Vector3(0, 0, 1)), droite = Tourner(new Vector3(1, 0, 0)), haut = Tourner(new Vector3(0, 1, 0));
                return new Vector3(Degres(Math.Asin(Math.Clamp(-avant.y, -1, 1))), Degres(Math.Atan2(avant.x, avant.z)), Degres(Math.Atan2(droite.y, haut.y)));
            }
        }

        internal Vector3 Tourner(Vector3 v)
        {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q);
            return new Vector3(r.X, r.Y, r.Z);
        }

        internal static float Degres(double radians)
        {
            float a = (float)(radians * 180 / Math.PI) % 360;
            return a < 0 ? a + 360 : a;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter }
    public enum TextAlignment { Center }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return "(" + x + ", " + y + ", " + width + ", " + height + ")"; }
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { Console.WriteLine("Image " + position + " " + image.name); }
        public static void Label(Rect position, string text, GUIStyle style) { Console.WriteLine("Texte " + position + " " + text); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeSinceLevelLoad;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Charger un niveau remplace la scène : ses objets s'en vont
    public static class Application
    {
        public static string loadedLevelName = "";

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            // The level name is only stored and no objects are loaded, so the scene stays empty
            // until the caller builds it, unlike Unity, which builds the level's objects from its
            // scene file.
            GameObject.scene.Clear();
            Time.timeSinceLevelLoad = 0;
        }
    }
}
