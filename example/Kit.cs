// The console host's building blocks for scenes: UI and world objects, blank art, buttons bound
// to their handlers, and the scripts' server links.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Kit
    {
        /// <summary>The game server's base URL, ending in '/'.</summary>
        public static string ServerUrl = "http://127.0.0.1:1/";

        /// <summary>A scene's main camera: orthographic size 5 at (0, 0, -10).</summary>
        public static Camera MainCamera()
        {
            var go = new GameObject("Main Camera");
            go.transform.position = new Vector3(0, 0, -10);
            return go.AddComponent<Camera>();
        }

        /// <summary>A canvas whose pixels (1280 x 720 around the centre) are the camera's world units.</summary>
        public static GameObject Canvas(string name = "Canvas")
        {
            var go = new GameObject(name, typeof(RectTransform));
            float scale = 10f / Screen.height;
            go.transform.localScale = new Vector3(scale, scale, scale);
            return go;
        }

        /// <summary>A UI object (RectTransform) at anchored position (x, y) under parent.</summary>
        public static GameObject UI(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
            go.SetActive(active);
            return go;
        }

        public static Text Txt(string name, GameObject parent, string text = "", float x = 0, float y = 0)
        {
            var t = UI(name, parent, x, y).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Img(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
        {
            var img = UI(name, parent, x, y, active).AddComponent<Image>();
            img.sprite = Art(name);
            return img;
        }

        /// <summary>A button named after its handler (or what the script reads), with an Image.</summary>
        public static Button Btn(string name, GameObject parent, Action onClick, float x = 0, float y = 0, bool active = true)
        {
            var go = Img(name, parent, x, y, active).gameObject;
            var b = go.AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        /// <summary>A world object at (x, y) under parent.</summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
        {
            var c = go.AddComponent<T>();
            setup?.Invoke(c);
            return c;
        }

        /// <summary>A blank placeholder for art the project doesn't ship.</summary>
        public static Sprite Art(string name) => Sprite.Blank(name);

        /// <summary>Points a script's server fields (link_*, url, get_personal_stats) at the server.</summary>
        public static T Links<T>(T script, params (string field, string path)[] links) where T : MonoBehaviour
        {
            foreach (var (field, path) in links)
            {
                FieldInfo f = script.GetType().GetField(field) ?? throw new ArgumentException(field);
                f.SetValue(script, ServerUrl + path);
            }
            return script;
        }
    }
}
