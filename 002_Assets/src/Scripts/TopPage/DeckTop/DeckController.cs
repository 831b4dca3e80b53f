/*
 * Broadcasts Scene.TopCommonUIActive with value "false" once, on Start.
 */
using UnityEngine;

public class DeckController : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        MessageManager.Instance.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
    }
}
