// A stand-in for the Unity engine, not the engine: lights, materials, blank sprites, UI and text
// components, the NavMesh and the editor's attributes, as far as the game's scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color => colors.GetValueOrDefault("_Color");
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Sprite : Object
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public class ExecuteInEditModeAttribute : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class GridLayoutGroup : Behaviour
    {
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination
        {
            get => hasTarget ? target : transform.position;
            set
            {
                target = value;
                hasTarget = true;
            }
        }

        public float remainingDistance => hasTarget ? Vector3.Distance(transform.position, target) : 0;

        // Walks toward the destination on the ground at its speed.
        void Update()
        {
            var step = speed * Time.deltaTime;
            // The agent moves in a straight line at full speed from the first frame, with no
            // acceleration and no path around obstacles, unlike Unity's agent.
            if (hasTarget) transform.position = remainingDistance <= step ? target : transform.position + (target - transform.position).normalized * step;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The walkable mesh is the plane y = 0.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            // Unity searches the baked mesh for its nearest point; here the hit is straight above
            // or below, and only the height is checked against maxDistance.
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
}
