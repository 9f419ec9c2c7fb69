// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIUtility, GUISkin, GUIStyle): every
// control is recorded in Engine.Drawn, and a click that the host queued makes its button return true.

namespace UnityEngine
{
    public class GUISkin : Object { }

    public class GUIStyle
    {
        public readonly string name;
        public GUIStyle(string name) { this.name = name; }
        public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin;
        internal static float rotation;

        internal static void BeginCall() { rotation = 0; skin = null; }

        public static bool Button(Rect position, string text) { return Engine.Control("Button", text, null, position); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Engine.Control("Button", text, style, position); }
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Control("Label", text, style, position); }
        public static void DrawTexture(Rect position, Texture image) { Engine.Control("DrawTexture", image?.name, null, position); }
        /// <summary>
        /// Returns the given scroll position unchanged, while Unity returns it as moved by the
        /// user's input this frame.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            return scrollPosition;
        }
        public static void EndScrollView() { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        /// <summary>
        /// These layout options hold no value, and every layout control here ignores them; in Unity
        /// they set a control's width or minimum size.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }

        public static bool Button(string text, params GUILayoutOption[] options) { return Engine.Control("Button", text, null, null); }
        public static void Label(string text, params GUILayoutOption[] options) { Engine.Control("Label", text, null, null); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Engine.Control("Label", text, style, null); }

        // Each cell is recorded; a click on a cell returns its index.
        public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options)
        {
            int result = selected;
            for (int i = 0; i < texts.Length; i++)
                if (Engine.Control("Cell", texts[i], style, null, i == selected)) result = i;
            return result;
        }

        // Calls the window's function at once.
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            Engine.Control("Window", text, null, screenRect);
            func(id);
            return screenRect;
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Does nothing in this stub, while Unity scales GUI.matrix around the pivot, which affects
        /// all later controls.
        /// </summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
        // Turns what DrawTexture draws after it in the same OnGUI.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.rotation += angle; }
    }
}
