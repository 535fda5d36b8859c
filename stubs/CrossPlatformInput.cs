// Stand-in for Standard Assets' CrossPlatformInput (UnityStandardAssets.CrossPlatformInput): the
// rotate pad that the camera reads. The host's finger is Drag: the pad is dragged for one frame and
// GetAxis("Mouse X"/"Mouse Y") gives that drag.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
    }

    public class TouchPad : MonoBehaviour
    {
        /// <summary>True while the pad is dragged.</summary>
        public bool isRotateScreen;
        int _dragFrame = -1;

        /// <summary>A drag of (dx, dy) over the next frame.</summary>
        public void Drag(Vector2 delta)
        {
            isRotateScreen = true;
            CrossPlatformInputManager.axes["Mouse X"] = delta.x;
            CrossPlatformInputManager.axes["Mouse Y"] = delta.y;
            _dragFrame = Time.frameCount + 1;
        }

        void Update()
        {
            if (!isRotateScreen || Time.frameCount <= _dragFrame) return;
            isRotateScreen = false;
            CrossPlatformInputManager.axes.Clear();
        }
    }
}
