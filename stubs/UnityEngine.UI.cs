// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events), the navigation agent
// (UnityEngine.AI) and the namespaces UnityEngine.EventSystems and UnityEngine.Serialization that
// the scripts import. Nothing is drawn: a Graphic keeps its colour, sprite, fill and text.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Outline : Behaviour
    {
        public Color effectColor;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// This looks up the Image on the same object on every call. In Unity the property gives
        /// the button's assigned target Graphic as an Image.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => _value;
            set
            {
                // The value is stored as given, with no clamping. Unity's Slider keeps it between
                // minValue and maxValue, which are 0 and 1 by default.
                if (_value == value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed, facing where it walks, and stops
    /// within stoppingDistance of it.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        bool _hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            _hasPath = true;
            return true;
        }

        void Update()
        {
            if (isStopped || !_hasPath) return;
            var to = destination - transform.position;
            var distance = to.magnitude;
            if (distance <= stoppingDistance) return;
            var step = System.Math.Min(speed * Time.deltaTime, distance - stoppingDistance);
            transform.position += to / distance * step;
            var flat = new Vector3(to.x, 0, to.z);
            if (flat.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : System.Attribute { }
}
