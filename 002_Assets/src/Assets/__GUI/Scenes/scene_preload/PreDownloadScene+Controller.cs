/*
 * Runs the base pre-download setup, then sets unTokenScene to "sc_opening_scenario".
 */
using UnityEngine;

public class PreDownloadSceneController : PreDownloadSceneControllerBase
{
    protected override void OnAwake()
    {
        base.OnAwake();
        unTokenScene = "sc_opening_scenario";
    }
}
