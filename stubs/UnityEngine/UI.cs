// stand-in for the Unity engine's UI, TextMeshPro and AI navigation packages: the state the scripts set
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current, max = 1;
        /// <summary>
        /// A plain field here, so setting it does not re-clamp the current value as Unity's
        /// minValue setter does.
        /// </summary>
        public float minValue;

        // kept between minValue and maxValue
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, max); }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float normalizedValue
        {
            get { return max == minValue ? 0 : (current - minValue) / (max - minValue); }
        }
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    // walks its object straight toward the destination on the XZ plane
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        bool hasDestination;
        Vector3 destination;

        /// <summary>
        /// Always returns true here and searches for no path, whereas Unity's agent plans a route
        /// over the baked NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void move(float dt)
        {
            if (!enabled || !hasDestination) return;
            Vector3 way = destination - transform.position;
            way.y = 0;
            float distance = way.magnitude;
            if (distance <= stoppingDistance) return;
            transform.rotation = Quaternion.LookRotation(way);
            transform.position += way / distance * Mathf.Clamp(speed * dt, 0, distance - stoppingDistance);
        }

        internal override Component copy()
        {
            NavMeshAgent copy = (NavMeshAgent)base.copy();
            copy.hasDestination = false;
            return copy;
        }
    }
}
