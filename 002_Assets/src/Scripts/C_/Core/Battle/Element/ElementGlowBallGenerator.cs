/*
 * Fires a glowing ball in the element's color. It clones the template under the launch platform at
 * the start position, tints the child particle system, and launches it toward the goal position.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    public class ElementGlowBallGenerator : MonoBehaviour
    {
        public Color[] elementColors;

        public GameObject flyingItemCache;

        public Transform launchPlatform;

        public void Generate(int elementType, Vector3 startPos, Vector3 goalPos)
        {
            GameObject flyingItemClone = Instantiate(flyingItemCache) as GameObject;
            flyingItemClone.transform.parent = launchPlatform;
            flyingItemClone.transform.localScale = Vector3.one;
            flyingItemClone.transform.position = startPos;

            // Apply element color.
            var glowingBall = flyingItemClone.transform.Find("FlyingGlowBall").GetComponent<ParticleSystem>();
            // Element types start at 1, so type 1 uses elementColors[0]. A type of 0, or one above
            // the array length, throws. The clone must have a child named FlyingGlowBall with a
            // ParticleSystem.
            glowingBall.startColor = this.elementColors[elementType - 1];

            flyingItemClone.SetActive(true);

            FlyingItemAnimation flyingItem = flyingItemClone.GetComponent<FlyingItemAnimation>();
            flyingItem.SetupFlyingItem(startPos, goalPos);
            flyingItem.Launch();
        }
    }
}
