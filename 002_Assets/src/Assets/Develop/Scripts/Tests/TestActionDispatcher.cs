/*
 * Test driver that queues two ObmeRioDebug actions on obmeRioDispatcher when the object starts.
 * Each parameter object is handed to AddObmeRio on its own as soon as it is built, and afterwards
 * the same two objects are passed again together as one array, so the dispatcher receives them
 * through both overloads.
 */
using System.Collections.Generic;

using UnityEngine;

public class TestActionDispatcher : MonoBehaviour
{
    public ObmeRioDispatcher obmeRioDispatcher;

    void Start()
    {
        List<ObmeRioDebugParams> debugActionParams = new List<ObmeRioDebugParams>();
        {
            ObmeRioDebugParams param = new ObmeRioDebugParams();
            param.action = "ObmeRioDebug";
            param.duration = 1.0f;
            param.delay = 1.0f;
            param.waitForSeconds = 1.0f;
            param.targets.Add(this.gameObject);
            debugActionParams.Add(param);

            obmeRioDispatcher.AddObmeRio(param);
        }
        {
            ObmeRioDebugParams param = new ObmeRioDebugParams();
            param.action = "ObmeRioDebug";
            param.duration = 1.0f;
            param.delay = 1.0f;
            param.waitForSeconds = 3.0f;
            param.targets.Add(this.gameObject);
            debugActionParams.Add(param);

            obmeRioDispatcher.AddObmeRio(param);
        }

        obmeRioDispatcher.AddObmeRio(debugActionParams.ToArray());
    }
}
