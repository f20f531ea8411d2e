// Stand-in for Unity's modules that the scripts use: UnityEngine.UI, UnityEngine.AI,
// UnityEngine.Playables and the Unity Ads service (UnityEngine.Advertisements).
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        public float value;

        /// <summary>What dragging the slider does.</summary>
        public void SetValueWithoutNotify(float input) => value = input;
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>The NavMesh is one flat walkable ground at y = 0.</summary>
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    /// <summary>
    /// No path solver: the agent keeps the destination it is given and does not move; its desired
    /// velocity points there until it stands on it.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        bool hasPath;
        public bool pathPending => false;
        public Vector3 desiredVelocity => hasPath && Vector3.Distance(destination, transform.position) > 0.1f ? (destination - transform.position).normalized : Vector3.zero;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state = PlayState.Playing;
        public void Pause() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>An ad is ready and plays to its end unless a test sets ready or result.</summary>
    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " shown");
            options.resultCallback(result);
        }
    }
}
