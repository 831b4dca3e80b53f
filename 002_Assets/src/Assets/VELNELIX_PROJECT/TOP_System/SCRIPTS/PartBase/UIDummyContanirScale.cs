/*
 * Every frame, in the editor too, sets the texture height to the root's manual height, and does
 * nothing until both references are set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIDummyContanirScale : MonoBehaviour
{
    public UIRoot uiRoot_;

    public UITexture uiTex;

    void Update()
    {
        if (uiRoot_ == null || uiTex == null) return;

        int scale = (int)uiRoot_.manualHeight;

        uiTex.height = scale;
    }
}
