/*
 * After every scene load, points the ranking viewport at the new main camera, turns off the drag
 * spring, resets x and y while keeping depth, and enables the viewport, drag and view cameras.
 */
using UnityEngine;
using Velnelix.ServerAccess;
using Newtonsoft.Json;

/// <summary>
/// Ranking viewport設定
/// UIViewportの設定をするScript。
/// </summary>
public class RankingListViewportSetup : MessageBehaviour
{
    public UIViewport uiViewport;
    public NEDUIDraggableCamera draggableCamera;
    public Camera viewCamera;
 
    /// <summary>
    /// This only logs and changes no state.
    /// </summary>
    void OnBecameInvisible()
    {
        Debug.Log("OnBecameInvisible");
    }

    void OnLevelWasLoaded()
    {
        Camera mainCamera = Camera.main;
 
        draggableCamera.DisableSpring();

        transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z);

        uiViewport.sourceCamera = mainCamera;
        uiViewport.enabled = true;
        draggableCamera.enabled = true;
        viewCamera.enabled = true;
    }
}
